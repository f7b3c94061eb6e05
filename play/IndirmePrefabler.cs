using UnityEngine;
using UnityEngine.UI;
using static Yapi;

/// <summary>
/// The prefab the downloads need: `Game`, one more-games button (its click is added in code),
/// saved inactive until its image arrives.
/// </summary>
public static class IndirmePrefabler
{
    public static void Kaydet()
    {
        Host.RegisterPrefab("Game", () =>
        {
            GameObject oyun = Nesne("Game", null, 0, 0, false);
            oyun.AddComponent<RectTransform>();
            oyun.AddComponent<Button>();
            oyun.AddComponent<Image>();
            return oyun;
        });
    }
}
