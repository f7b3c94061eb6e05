/*
 * When the device has network access, a text file is downloaded and parsed as JSON into
 * MoreGamesModel. If aktif is 1, the icon image is fetched into GamesIcon. One "Game" prefab
 * button per listed game is added under GameEklenmeAlani, and each fetches its image and opens a
 * market link when clicked. OpenGames and CloseGames show and hide PanelGames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class MoreGames : MonoBehaviour {

    public GameObject PanelGames;
    public GameObject GamesIcon;
    public GameObject GameEklenmeAlani;
    
 
    void Start () {
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            // The catch covers the coroutine only up to its first yield. Errors raised after the
            // download resumes happen inside the coroutine.
            try
            {
                StartCoroutine(Indir());
            }
            catch (Exception)
            {
            }
        }
    }

    IEnumerator Indir()
    {
        string url = "http://www.milelio.com.tr/games.txt";

        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            Processjson(www.text);
            Debug.Log("basarili: " + www.text);
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }

    private void Processjson(string jsonString)
    {
        MoreGamesModel mgModel= JsonUtility.FromJson<MoreGamesModel>(jsonString);
        // The timestamp is saved for any parsed result, before aktif is checked.
        PlayerPrefs.SetString("games",System.DateTime.Now.ToString());
        // icon indir
        if(mgModel != null && mgModel.aktif == 1)
        {
           
            StartCoroutine(ResimIndir(GamesIcon,mgModel.icon));
            int urlSayisi = mgModel.url != null ? mgModel.url.Length : 0;
            int linkSayisi = mgModel.link != null ? mgModel.link.Length : 0;
            // The button count is the smallest of games and both array lengths, so games 5 with 3
            // urls and 4 links gives 3 buttons. A missing array counts as 0.
            int oyunSayisi = Mathf.Min(mgModel.games, Mathf.Min(urlSayisi, linkSayisi));
            for(int i=0;i<oyunSayisi;i++)
            {
                GameObject obj_Game = (GameObject)Resources.Load("Game");
                GameObject go=Instantiate(obj_Game,obj_Game.transform.position,Quaternion.identity);
                go.transform.parent = GameEklenmeAlani.transform;
                RectTransform myComponent = go.GetComponent<RectTransform>();
                // Setting transform.parent keeps world scale, so local scale is reset to 1 under
                // the container.
                myComponent.transform.localScale = new Vector3(1,1,1);
                Button btn = go.GetComponent<Button>();
                // All the lambdas share the loop variable, so this per-iteration copy gives each
                // button its own link.
                int index = i;
                btn.onClick.AddListener(() => GoToGame(mgModel.link[index]));
                StartCoroutine(ResimIndir(go,mgModel.url[i]));
            }

        }
        
    }
    private void GoToGame(string link)
    {
        // The link is escaped as a single query value, and a null link becomes an empty id.
        string goUrl="market://details?id="+Uri.EscapeDataString(link ?? string.Empty);
        Application.OpenURL(goUrl);
    }


    IEnumerator ResimIndir(GameObject go, string url)
    {
        WWW www = new WWW(url);
        yield return www;
        Image img=go.GetComponent<Image>();
        // The whole downloaded texture becomes the sprite, with its pivot at bottom-left. The
        // object is activated only after that.
        img.sprite = Sprite.Create(www.texture, new Rect(0,0,www.texture.width, www.texture.height), new Vector2(0,0));
        go.SetActive(true);
    }
    public void OpenGames()
    {
        PanelGames.SetActive(true);
    }
    public void CloseGames()
    {
        PanelGames.SetActive(false);
    }
}
public class MoreGamesModel
{
    public int aktif = 0;
    public string icon;
    public int games = 0;
    public string[] url;
    public string[] link;
}
