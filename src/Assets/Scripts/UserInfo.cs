/*
 * Holds one user's profile and balances, filled from a Hashtable by the second constructor. Each
 * key is copied only when it is present and non-null, so absent keys keep their default values. A
 * present value must still parse, or the Parse and ParseExact calls throw. Setting avatar starts
 * an image download, and its callback publishes the texture and caches it as PNG bytes in
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
public class UserInfo  {
    public UserInfo ()
    {
    }

    public UserInfo (Hashtable info)
    {
        // A null table yields the same empty object as the parameterless constructor.
        if (info == null)
            return;

        if (HasValue (info, "level_percent"))
            level_percent = float.Parse (info ["level_percent"].ToString ());
        if (HasValue (info, "acc_id"))
            acc_id = int.Parse (info ["acc_id"].ToString ());
        if (HasValue (info, "username"))
            username = info ["username"].ToString ();
        if (HasValue (info, "displayName"))
            displayName = info ["displayName"].ToString ();
        if (HasValue (info, "email"))
            email = info ["email"].ToString ();
        if (HasValue (info, "firstname"))
            firstName = info ["firstname"].ToString ();
        if (HasValue (info, "lastname"))
            lastname = info ["lastname"].ToString ();
        if (HasValue (info, "mobile"))
            mobile = info ["mobile"].ToString ();
        if (HasValue (info, "accesstoken"))
            accessToken = info ["accesstoken"].ToString ();
        // The text must match exactly: a four-digit year, month and day, then 24-hour time with
        // seconds; any other layout throws.
        if (HasValue (info, "birthday"))
            birthday = System.DateTime.ParseExact (info ["birthday"].ToString (), "yyyy-MM-dd HH:mm:ss", null);
        if (HasValue (info, "gender"))
            gender = int.Parse (info ["gender"].ToString ());
        if (HasValue (info, "address"))
            address = info ["address"].ToString ();
        if (HasValue (info, "cp"))
            cp = info ["cp"].ToString ();
        // This is a direct cast, so the value must already be a boxed bool; a string such as
        // "true" throws.
        if (HasValue (info, "email_active"))
            email_active = (bool)info ["email_active"];
        if (HasValue (info, "mobile_active_time"))
            mobile_active_time = info ["mobile_active_time"].ToString ();
        if (HasValue (info, "idnumber"))
            idnumber = info ["idnumber"].ToString ();
        if (HasValue (info, "avatar"))
            avatar = info ["avatar"].ToString ();
        if (HasValue (info, "experience"))
            exp = int.Parse (info ["experience"].ToString ());
        // balance is read here, but Currencies runs later, so an IP balance overrides it.
        if (HasValue (info, "balance"))
            money = long.Parse (info ["balance"].ToString ());
        if (HasValue (info, "level"))
            level = int.Parse (info ["level"].ToString ());
        if (HasValue (info, "vip_level"))
            vip = int.Parse (info ["vip_level"].ToString ());
        if (HasValue (info, "online_time"))
            online_time = int.Parse (info ["online_time"].ToString ());
        // Unlike the other keys, a friend_status that is present but null is stored as an empty
        // string rather than skipped.
        if (info.Contains ("friend_status")) {
            object status = info ["friend_status"];
            friend_status = status == null ? string.Empty : status.ToString ();
        }
        // The is check also covers a missing key, because the Hashtable indexer returns null for
        // it.
        if (info ["currencies"] is Hashtable)
            Currencies (info ["currencies"] as Hashtable);
    }

    static bool HasValue (Hashtable info, string key)
    {
        return info.Contains (key) && info [key] != null;
    }

    public int acc_id { get; set; }
    public string username { get; set; }
    public string displayName { get; set; }
    public string email { get; set; }
    public string firstName { get; set; }
	public string lastname { get; set; }
    public string mobile { get; set; }

    public string accessToken { get; set; }
    /// <summary>
    /// string.Join treats a null part as empty, so a missing lastname gives the first name followed
    /// by a trailing space.
    /// </summary>
    public string fullName { get {
            return string.Join (" ", new string[] { firstName, lastname });
		} }
    
    public System.DateTime birthday { get; set; }
    public int gender { get; set; }
    public string address { get; set; }
    public string cp { get; set; }
    public bool email_active { get; set; }
    public string mobile_active_time { get; set; }
    public long money { get; set; }
    public long xu { get; set; }
    public string idnumber { get; set; }

    public Texture avatarTexture { get; set; }
    /// <summary>
    /// Holds the URL string; the downloaded image lives in avatarTexture.
    /// </summary>
    private string _avatar = string.Empty;
    public string avatar {
        get { return _avatar; }
        set {
            if (!string.IsNullOrEmpty (value)) {
                // The download completes later. _avatar is updated below before the callback runs,
                // so avatar returns the new URL while avatarTexture may still hold the old image.
                ServerWeb.GetImageFromUrl (value, null, (Texture texture) => {
                    if (texture != null) {
                        ManagerSingleton<EventDispatcher>.Instance.OnChangeAvatar (texture);
                        avatarTexture = texture;
                        Dictionary<System.DateTime, byte []> dict = new Dictionary<System.DateTime, byte []> ();
                        // The cache is a JSON dictionary from timestamp to PNG bytes, and
                        // CURRENT_AVATAR holds the timestamp key of the entry in use.
                        if (PlayerPrefs.HasKey (Fields.Cache.LIST_AVATAR)) {
                            dict = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<System.DateTime, byte []>> (PlayerPrefs.GetString (Fields.Cache.LIST_AVATAR));
                            if (PlayerPrefs.HasKey (Fields.Cache.CURRENT_AVATAR)) {
                                // If the current key is in the dictionary, that entry's bytes are
                                // overwritten; if it is not, nothing is added for this download.
                                if (dict.ContainsKey (Newtonsoft.Json.JsonConvert.DeserializeObject<System.DateTime> (PlayerPrefs.GetString (Fields.Cache.CURRENT_AVATAR)))) {
                                    dict [Newtonsoft.Json.JsonConvert.DeserializeObject<System.DateTime> (PlayerPrefs.GetString (Fields.Cache.CURRENT_AVATAR))] = ((Texture2D)texture).EncodeToPNG ();
                                }
                            } else {
                                // Without a current key, the image becomes a new entry stamped
                                // with the current time, and that stamp becomes the current key.
                                System.DateTime now = System.DateTime.Now;
                                PlayerPrefs.SetString (Fields.Cache.CURRENT_AVATAR, Newtonsoft.Json.JsonConvert.SerializeObject (now));
                                dict.Add (now, ((Texture2D)texture).EncodeToPNG ());
                            }
                        } else {
                            // On the first save, a fresh dictionary is started the same way.
                            System.DateTime now = System.DateTime.Now;
                            dict = new Dictionary<System.DateTime, byte []> ();
                            PlayerPrefs.SetString (Fields.Cache.CURRENT_AVATAR, Newtonsoft.Json.JsonConvert.SerializeObject (now));
                            dict.Add (now, ((Texture2D)texture).EncodeToPNG ());
                        }
                        // The whole dictionary is serialized again each time, so every cached PNG
                        // is rewritten along with the new one.
                        PlayerPrefs.SetString (Fields.Cache.LIST_AVATAR, Newtonsoft.Json.JsonConvert.SerializeObject (dict));
                    }
                });

            }
            _avatar = value;
        }
        }

    public int exp { get; set; }
    public int level { get; set; }
    public int vip { get; set; }

    public string friend_status { get; set; }

    public float level_percent { get; set; }

    public int online_time { get; set; }

    /// <summary>
    /// Reads nested balances: XU goes into xu and IP into money, so a currencies table whose IP
    /// entry has balance "500" sets money to 500. Each currency present must be a Hashtable holding
    /// a balance entry, or the lookup fails.
    /// </summary>
    public void Currencies (Hashtable currency)
    {
        if (currency.Contains ("XU")) {
            Hashtable xuData = currency["XU"] as Hashtable;
            xu = long.Parse (xuData["balance"].ToString ());
        }
		if (currency.Contains ("IP")) {
			Hashtable chipData = currency["IP"] as Hashtable;
			money = long.Parse (chipData["balance"].ToString ());
		}
    }
}
