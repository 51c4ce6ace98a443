#define TESTMODE
using UnityEngine;


using System.Web;
using Soomla.Store;
using Rest;
#if NON_GOOGLE
using Network = ChartboostSDK.Network;
#endif
using Communication = ServerCommunication.ClientComm;

public class RevRec
{
    public static string IOS_Receipt = null;

    private static string url = null;

    private static string table2Url = "http://revrec.example:5000/send/table2";

    private static string table1Url = "http://revrec.example:5000/send/table1";

    private static string GID;

    public static int TXID
    {

        set
        {
# if ENABLE_LOGGING
                Debug.Log("rance" + url);
# endif
        }
    }

    public static void SendTable2()
    {
    }

    public static void SendTable1(string vg_id, string vg_type, string vg_qty, string cur_type, string cur_qty, string pluschar = "a", bool isVGTracking = false)
    {
    }

    public static void IAP_Purchased(eIAP item)
    {

    }

    public static void AddFreeItem(Item.eID itemId, int count)
    {
    }

    public static void UseItem(Item.eID itemId)
    {
    }
}
