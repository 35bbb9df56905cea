/*
 * When the runtime loads, replaces the default "0" with the BVCText resource's text and logs it.
 */
using UnityEngine;
 
public static class ReadLoadBVC
{
    [RuntimeInitializeOnLoadMethod]
    static void LoadBVC()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("BVCText", typeof(TextAsset));
        BVC = textAsset.text;
        Debug.LogFormat("BVC: {0}", BVC);
    }

    public static string BVC = "0";
}
