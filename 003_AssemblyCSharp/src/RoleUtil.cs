/*
 * Holds a gateway host and port as public static fields.
 */
using UnityEngine;

public class RoleUtil
{
    public static string gatewayIP = "192.168.8.163";
    public static int gatewayPort = 10511;
}
