/*
 * Holds the maio media ID as a constant for other code to use.
 */
using UnityEngine;
using net.maio.api;

public class MaioMgr {
    public const string MEDIA_ID = "YOUR_MAIO_MEDIA_ID";
}
