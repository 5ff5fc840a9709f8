/*
 * Holds a single static Proto81401804 that any code in the process can read.
 */
using UnityEngine;
using Proto;

public class AccrualRechargeUtil {
    public static Proto81401804 data;
}
