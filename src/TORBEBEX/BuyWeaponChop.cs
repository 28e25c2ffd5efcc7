/*
 * Shop button for one Cutter weapon slot, chosen by Index, backed by
 * GameManager.GM.CutWeaponUnlock and CutWeaponUsed. Every frame Update turns those flags into the
 * caption, the price badge, the equipped marker and the button's interactable state. When clicked,
 * BuyUseWeapon deducts Price and unlocks a locked slot, or equips an unlocked one, then marks only
 * this slot as equipped. It then saves and calls ChangeCutWeapon on the player. The order inside
 * Update decides which rule disables the button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TORBEBEX
{
    public class BuyWeaponChop : MonoBehaviour
    {
        [SerializeField]
        int Index;
        [SerializeField]
        int Price;

        public GameObject price;
        public GameObject Equipped;

        /// <summary>
        /// Text on the first child, which must exist and carry a Text component.
        /// </summary>
        Text text;
        bool Unlocked;
        bool Used;
        Cutter player;

        // Start is called before the first frame update
        void Start()
        {
            text = transform.GetChild(0).GetComponent<Text>();
            Unlocked = false;
            Used = false;
            // Start needs a scene object named "Player" that has a Cutter component.
            player = GameObject.Find("Player").GetComponent<Cutter>();
        }

        // Update is called once per frame
        void Update()
        {
            // Unlocked hides the price and reads "EQUIP". Locked shows the price and reads
            // "UNLOCK".
            if (GameManager.GM.CutWeaponUnlock[Index])
            {
                Unlocked = true;
                price.SetActive(false);
                text.text = "EQUIP";
            }
            else if (!GameManager.GM.CutWeaponUnlock[Index])
            {
                Unlocked = false;
                price.SetActive(true);
                text.text = "UNLOCK";
            }

            // Equipped disables the button and shows the marker. Otherwise the button is
            // re-enabled, subject to the check below.
            if (GameManager.GM.CutWeaponUsed[Index])
            {
                GetComponent<Button>().interactable = false;
                Used = true;

                Equipped.SetActive(true);
            }

            else if (!GameManager.GM.CutWeaponUsed[Index])
            {
                GetComponent<Button>().interactable = true;
                Used = false;

                Equipped.SetActive(false);
            }

            // Runs last so it can override the re-enable above. For example, Coins 30 and Price 50
            // on a locked slot leaves the button disabled, which stops BuyUseWeapon from spending
            // coins it does not have.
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
                GameManager.GM.CutWeaponUnlock[Index] = true;

                // Afterwards only Index is true in CutWeaponUsed, so exactly one cut weapon is
                // equipped.
                for (int i = 0; i < GameManager.GM.CutWeaponUsed.Length; i++)
                {
                    if (i == Index)
                    {
                        GameManager.GM.CutWeaponUsed[i] = true;
                    }

                    else
                    {
                        GameManager.GM.CutWeaponUsed[i] = false;
                    }
                }

                GameManager.GM.Save();
                player.ChangeCutWeapon(Index);
            }

            else if (Unlocked && !Used)
            {
                for (int i = 0; i < GameManager.GM.CutWeaponUsed.Length; i++)
                {
                    if (i == Index)
                    {
                        GameManager.GM.CutWeaponUsed[i] = true;
                    }

                    else
                    {
                        GameManager.GM.CutWeaponUsed[i] = false;
                    }
                }

                GameManager.GM.Save();
                player.ChangeCutWeapon(Index);
            }

            SoundManager.instance.PlayButtonSound();
        }
        
    }
}
