/*
 * Holds a login result: a success flag and its message.
 */
using UnityEngine;

public class LoginModel {
    public bool success { get; set; }
    public string message { get; set; }
}
