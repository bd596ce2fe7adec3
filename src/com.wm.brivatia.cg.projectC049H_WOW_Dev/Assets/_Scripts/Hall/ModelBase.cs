/*
 * Payload shape that holds just a command byte.
 */
using UnityEngine;
using Newtonsoft.Json;

public class ModelBase
{
    public byte command { get; set; }
}
