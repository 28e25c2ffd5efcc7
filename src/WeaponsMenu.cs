using UnityEngine;

/// <summary>
/// Carousel for the Crusher weapon shop. The Weapon index picks the one model, price and buy button
/// left active. Start shows entry 0, NextWeapon and PreviousWeapon move the index by one, and each
/// redraw hides the rest. Update keeps the index in range by hiding Previous at 0 and Next at the
/// last entry.
/// </summary>
public class WeaponsMenu : MonoBehaviour
{
    public GameObject[] WeaponModels;
    public GameObject[] Prices;
    /// <summary>
    /// Indexed in step with WeaponModels, so it needs at least WeaponModels.Length entries, as does
    /// Prices.
    /// </summary>
    public GameObject[] BuyButton;

    public GameObject NextButton, PreviousButton;

    int Weapon;

    public Crusher player;

    // Start is called before the first frame update
    void Start()
    {
        Weapon = 0;

        for (int i = 0; i < WeaponModels.Length; i++)
        {
            if(i == 0)
            {
                WeaponModels[i].SetActive(true);
                Prices[i].SetActive(true);
                BuyButton[i].SetActive(true);
            }
            else
            {
                WeaponModels[i].SetActive(false);
                Prices[i].SetActive(false);
                BuyButton[i].SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Weapon == 0)
        {
            PreviousButton.SetActive(false);
            NextButton.SetActive(true);
        }

        else if(Weapon > 0 && Weapon < WeaponModels.Length - 1)
        {
            PreviousButton.SetActive(true);
            NextButton.SetActive(true);
        }

        else if(Weapon >= WeaponModels.Length - 1)
        {
            PreviousButton.SetActive(true);
            NextButton.SetActive(false);
        }
    }

    public void NextWeapon()
    {
        // The increment is unguarded and relies on Update having hidden NextButton at the last
        // entry.
        Weapon++;

        for(int i = 0; i < WeaponModels.Length; i++)
        {
            if(i == Weapon)
            {
                WeaponModels[i].SetActive(true);
                Prices[i].SetActive(true);
                BuyButton[i].SetActive(true);
            }
            else
            {
                WeaponModels[i].SetActive(false);
                Prices[i].SetActive(false);
                BuyButton[i].SetActive(false);
            }
        }
    }

    public void PreviousWeapon()
    {
        // The decrement is likewise unguarded and relies on PreviousButton being hidden at entry
        // 0.
        Weapon--;

        for (int i = 0; i < WeaponModels.Length; i++)
        {
            if (i == Weapon)
            {
                WeaponModels[i].SetActive(true);
                Prices[i].SetActive(true);
                BuyButton[i].SetActive(true);
            }
            else
            {
                WeaponModels[i].SetActive(false);
                Prices[i].SetActive(false);
                BuyButton[i].SetActive(false);
            }
        }
    }
}
