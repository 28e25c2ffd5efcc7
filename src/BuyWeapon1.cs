/*
 * Drives one shop button for the KnifePlayer weapon slot chosen by Index, using the knife unlock
 * and equipped flags in GameManager.GM. Start loads saved progress and finds the player. Update
 * then mirrors the flags into the caption, the price badge, the equipped marker and the button's
 * interactable state. BuyUseWeapon pays for and equips a locked slot, or just equips an unlocked
 * one, clears every other slot, saves, and calls ChangeKnifeWeapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyWeapon1 : MonoBehaviour
{
    [SerializeField]
    int Index;
    [SerializeField]
    int Price;

    public GameObject price;
    public GameObject Equipped;

    Text text;
    bool Unlocked;
    bool Used;
    KnifePlayer player;

    // Start is called before the first frame update
    void Start()
    {
        // Loads saved progress so the first Update reads the stored knife flags.
        GameManager.GM.Load();
        text = transform.GetChild(0).GetComponent<Text>();
        Unlocked = false;
        Used = false;
        // Start expects an object named "Player" with a KnifePlayer component.
        player = GameObject.Find("Player").GetComponent<KnifePlayer>();
    }

    // Update is called once per frame
    void Update()
    {
        if(GameManager.GM.KnifeWeaponUnlock[Index])
        {
            Unlocked = true;
            price.SetActive(false);
            text.text = "EQUIP";
        }
        else if(!GameManager.GM.KnifeWeaponUnlock[Index])
        {
            Unlocked = false;
            price.SetActive(true);
            text.text = "UNLOCK";
        }

        if (GameManager.GM.KnifeWeaponUsed[Index])
        {
            GetComponent<Button>().interactable = false;
            Used = true;

            Equipped.SetActive(true);
        }

        else if(!GameManager.GM.KnifeWeaponUsed[Index])
        {
            GetComponent<Button>().interactable = true;
            Used = false;

            Equipped.SetActive(false);
        }

        // This runs last so it overrides the re-enable above. A locked slot priced above the
        // current Coins stays unpressable, and that is the only guard on the deduction in
        // BuyUseWeapon.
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
            GameManager.GM.KnifeWeaponUnlock[Index] = true;

            // Makes Index the single equipped knife by writing true there and false everywhere
            // else.
            for (int i = 0; i < GameManager.GM.KnifeWeaponUsed.Length; i++)
            {
                if(i == Index)
                {
                    GameManager.GM.KnifeWeaponUsed[i] = true;
                }

                else
                {
                    GameManager.GM.KnifeWeaponUsed[i] = false;
                }
            }

            GameManager.GM.Save();
            player.ChangeKnifeWeapon(Index);
        }

        else if(Unlocked && !Used)
        {
            for (int i = 0; i < GameManager.GM.KnifeWeaponUsed.Length; i++)
            {
                if(i == Index)
                {
                    GameManager.GM.KnifeWeaponUsed[i] = true;
                }

                else
                {
                    GameManager.GM.KnifeWeaponUsed[i] = false;
                }
            }

            GameManager.GM.Save();
            player.ChangeKnifeWeapon(Index);
        }

        SoundManager.instance.PlayButtonSound();
    }
}
