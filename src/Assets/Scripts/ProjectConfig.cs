/*
 * Static settings shared by the app: the two language names, the SQLite file name that
 * WordDataSource opens, and the ad unit ids.
 */
using UnityEngine;


public class ProjectConfig
{
    
    public static ProjectConfig instance = new ProjectConfig();
    public static string lang1 = "English";
    public static string lang2 = "Romanian";
    public static string dbFile = "eng_rou.sqlite";
    public static string adUnitId = "ca-app-pub-0000000000000000/0000000000";
    public static string adUnitIdBanner = "ca-app-pub-0000000000000000/0000000001";
    public static string adUnitIdNative = "ca-app-pub-0000000000000000/0000000002";
    private ProjectConfig()
    {
    }
}
