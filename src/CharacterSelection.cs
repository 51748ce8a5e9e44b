using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance per character card; ownership is stored in PlayerPrefs under "P" plus this
/// GameObject's name, so renaming the object resets ownership.
/// </summary>
public class CharacterSelection : MonoBehaviour
{
    public GameObject BuyBtn;
    public GameObject PriceText;
    public GameObject Locked;
    public GameObject Select;
    public GameObject PlayerSelectionScreen;
    public GameObject MissionSelectionScreen;
    public int PlayerIndex;
    public int price;
    int cash;
    // Start is called before the first frame update
    void Start()
    {

        
    }

    // Update is called once per frame
    void Update()
    {
        // Cash is read every frame, so a purchase on this screen refreshes every card's
        // affordability check; an unowned character shows Buy only when the coins cover its price.
        cash = GameData.GetRewardCoin();
        if(cash >= price)
        {
            if (PlayerPrefs.GetInt("P" + gameObject.name) == 0)
            {
                BuyBtn.SetActive(true);

                Locked.SetActive(false);
                Select.SetActive(false);

            }
            else
            {
                Select.SetActive(true);

                BuyBtn.SetActive(false);
                PriceText.SetActive(false);
                Locked.SetActive(false);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("P" + gameObject.name) == 0)
            {
                BuyBtn.SetActive(false);

                Locked.SetActive(true);
                Select.SetActive(false);
            }
            else
            {
                Select.SetActive(true);

                BuyBtn.SetActive(false);
                PriceText.SetActive(false);
                Locked.SetActive(false);
            }
        }
        
    }

    public void BuyBtnPressed()
    {
        // Unlocking runs only through the ad callback tttjili, not directly on press.
        AndroidTool .single .CallAdEvent (AndroidToolEnum.DeLock1,tttjili );
        
    }
    public void tttjili()
    {
        // Marks ownership and deducts price; the Buy button shows only while the coins cover it.
        PlayerPrefs.SetInt("P" + gameObject.name, 1);
        GameData.SetRewardCoin(GameData.GetRewardCoin() - price);
        BuyBtn.SetActive(false);
        Select.SetActive(true);
        PriceText.SetActive(false);
    }

    public void SelectPressed()
    {
        Constants.selectedCharacter = PlayerIndex;
        MissionSelectionScreen.SetActive(true);
        PlayerSelectionScreen.SetActive(false);
    }

}
