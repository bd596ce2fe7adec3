/*
 * Builds a local push notification description from a Hashtable. Each property is filled only when
 * its key is present, so an absent key leaves null, zero or a null times list.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class LocalPushModel {
    public LocalPushModel(Hashtable hash) {
        if (hash.ContainsKey("content")) {
            this.content = hash["content"].ToString();
        }
        if (hash.ContainsKey("subject")) {
            this.subject = hash["subject"].ToString();
        }
        if (hash.ContainsKey("push_local_id")) {
            // Parses through the value's text, so a boxed number 7 and the string "7" both give 7.
            this.push_local_id = int.Parse(hash["push_local_id"].ToString());
        }
        if (hash.ContainsKey("times")) {
            ArrayList arr = hash["times"] as ArrayList;
            times = new List<int>();
            foreach (var item in arr) {
                times.Add(int.Parse(item.ToString()));
            }
        }
        if (hash.ContainsKey("image")) {
            this.image = hash["image"].ToString();
        }
    }

    public string content { get; set; }
    public string subject { get; set; }
    public int push_local_id { get; set; }
    public List<int> times { get; set; }
    public string image { get; set; }
}
