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
        // Cash is read once at Start, so coins changed later on this screen do not refresh the
        // affordability check.
        cash = GameData.GetRewardCoin();

        
    }

    // Update is called once per frame
    void Update()
    {
        // Both branches show the buy button for unowned characters; only the Locked overlay
        // depends on having enough coins.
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
                BuyBtn.SetActive(true);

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
        // Marks ownership and deducts price; the coin total can go negative since no balance check
        // is made here.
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
