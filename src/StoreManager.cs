/*
 * Holds gold and the reklamKaldir flag as static fields shared with GameManager and
 * SaveLoadManager; OnGUI refreshes every gold label, and each change made here is saved at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreManager : MonoBehaviour {
    [Header("Classes")]
    public SaveLoadManager saveLoadManager;
    [Header("Store UI")]
    public Text[] goldTexts;
    public static int gold;
    public static bool reklamKaldir;

    private void OnGUI()
    {
        foreach (var item in goldTexts)
        {
            item.text = gold.ToString();
        }
    }
    public void AddGold (int amount)
	{
		gold += amount;
		saveLoadManager.Save ();
	}
    public void BuyAdsRemove ()
    {
        reklamKaldir = true;
        saveLoadManager.Save();
    }
}
