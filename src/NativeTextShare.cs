/*
 * Provides UI actions. ShareText sends a short invite with a store link through NatShare, ReteUs
 * opens the app's market page, and Facebook opens a fixed page. OnApplicationFocus only records
 * the focus state.
 */
using UnityEngine;
using UnityEngine.UI;


public class NativeTextShare : MonoBehaviour
{
    public Button shareButton;

    private bool isFocus = false;
    private bool isProcessing = false;

    void OnApplicationFocus(bool focus)
    {
        isFocus = focus;
    }

    public void ShareText()
    {
        string subject = "Challenging battle awaits you \n";
        string androidPackageName = "com.milelio.towerwar \n";
        string iosAppUrl = "com.milelio.towerwar";
        iosAppUrl="For Android https://play.google.com/store/apps/details?id="+androidPackageName;
        Debug.Log("paylaş");
        NatShareU.NatShare.ShareText(subject + iosAppUrl, null);
    }

    public void ReteUs()
    {
        string paketAdi="com.milelio.towerwar";
         string goUrl="market://details?id="+paketAdi;
         Application.OpenURL(goUrl);
    }
    public void Facebook()
    {
        string facebookAdi="https://www.facebook.com/example-page/";
        Application.OpenURL(facebookAdi);
    }
}
