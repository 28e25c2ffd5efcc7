/*
 * Drives one shop button for the Crusher weapon slot chosen by Index, reading the unlock and
 * equipped flags kept in GameManager.GM. Update rereads those flags every frame to set the
 * caption, the price badge, the equipped marker and whether the button can be pressed.
 * BuyUseWeapon, wired to the button, either buys and equips the slot or only equips it, clears
 * every other slot, saves, and tells the player to switch weapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyWeapon : MonoBehaviour
{
    [SerializeField]
    int Index;
    [SerializeField]
    int Price;

    public GameObject price;
    public GameObject Equipped;

    /// <summary>
    /// Label on the first child, switched between the "EQUIP" and "UNLOCK" captions.
    /// </summary>
    Text text;
    bool Unlocked;
    bool Used;
    Crusher player;

    // Start is called before the first frame update
    void Start()
    {
        text = transform.GetChild(0).GetComponent<Text>();
        Unlocked = false;
        Used = false;
        // Start needs an object named "Player" with a Crusher component in the scene.
        player = GameObject.Find("Player").GetComponent<Crusher>();
    }

    // Update is called once per frame
    void Update()
    {
        if(GameManager.GM.SmashWeaponUnlock[Index])
        {
            Unlocked = true;
            price.SetActive(false);
            text.text = "EQUIP";
        }
        else if(!GameManager.GM.SmashWeaponUnlock[Index])
        {
            Unlocked = false;
            price.SetActive(true);
            text.text = "UNLOCK";
        }

        // This block can re-enable the button, so the coin check below has to run after it to have
        // the last word.
        if (GameManager.GM.SmashWeaponUsed[Index])
        {
            GetComponent<Button>().interactable = false;
            Used = true;

            Equipped.SetActive(true);
        }

        else if(!GameManager.GM.SmashWeaponUsed[Index])
        {
            GetComponent<Button>().interactable = true;
            Used = false;

            Equipped.SetActive(false);
        }

        // A locked slot the player cannot afford is disabled, for example Coins 40 against Price
        // 100. BuyUseWeapon does not check coins itself and relies on this.
        if (!Unlocked && GameManager.GM.Coins < Price)
        {
                GetComponent<Button>().interactable = false;
        }
    }

    public void BuyUseWeapon()
    {
        if (!Unlocked && !Used)
        {
            GameManager.GM.Coins -= Price;
            GameManager.GM.SmashWeaponUnlock[Index] = true;

            // Leaves exactly one slot equipped: Index becomes true and every other entry becomes
            // false.
            for (int i = 0; i < GameManager.GM.SmashWeaponUsed.Length; i++)
            {
                if(i == Index)
                {
                    GameManager.GM.SmashWeaponUsed[i] = true;
                }

                else
                {
                    GameManager.GM.SmashWeaponUsed[i] = false;
                }
            }

            GameManager.GM.Save();
            player.ChangeSmashWeapon(Index);
        }

        else if(Unlocked && !Used)
        {
            for (int i = 0; i < GameManager.GM.SmashWeaponUsed.Length; i++)
            {
                if(i == Index)
                {
                    GameManager.GM.SmashWeaponUsed[i] = true;
                }

                else
                {
                    GameManager.GM.SmashWeaponUsed[i] = false;
                }
            }

            GameManager.GM.Save();
            player.ChangeSmashWeapon(Index);
        }

        SoundManager.instance.PlayButtonSound();
    }
}
