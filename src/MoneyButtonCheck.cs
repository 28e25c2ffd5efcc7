using System;
using UnityEngine;
using UnityEngine.UI;

public class MoneyButtonCheck : MonoBehaviour
{
    Button Money;
    Text texto;

    public DateTime Current, Midnight;

    void Start()
    {
        texto = GetComponentInChildren<Text>();
        Money = GetComponent<Button>();

        // Countdown target is midnight starting tomorrow; Update moves it on with the date.
        Midnight = DateTime.Today.AddDays(1);
    }
    
    void Update()
    {
        // Current time cut to whole seconds, so the countdown text has no fractional part.
        Current = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

        Midnight = Current.Date.AddDays(1);
        TimeSpan Timer = Midnight - Current;

        // The whole date is compared with the last claim.
        if (Current.Date != GameManager.GM.Last.Date)
        {
            Money.interactable = true;
            texto.text = "FREE COINS";
        }

        else if (Current.Date == GameManager.GM.Last.Date)
        {
            Money.interactable = false;
            texto.text = "FREE COINS \n" + Timer;
        }
    }
}
