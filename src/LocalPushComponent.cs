/*
 * Schedules local reminders about idle profit when the app loses focus, and clears them when it
 * regains focus. Init works out one step's profit from MainUIForm.Current.rev. It then steps
 * through 24 three-hour steps and posts a notification whose title carries the profit built up so
 * far, skipping steps that land in early-morning hours. Two static helpers schedule a single iOS
 * notification that can repeat daily.
 */
using GameFramework.Resource;
using UnityEngine;
using UnityGameFramework.Runtime;

public class LocalPushComponent :GameFrameworkComponent
{
    protected override void Awake()
    {
        base.Awake();
    }
    private void Start()
    {
    }

    private void OnApplicationQuit()
    {
    }


    private void OnApplicationFocus(bool focus)
    {
        // Coming back clears pending reminders. Leaving schedules new ones, but only when the main
        // form exists, since Init reads its rev.
        if (focus)
        {
            CleanNotification();
            return;
        }
        if (MainUIForm.Current != null)
        {
            Init();
        }
    }


    public void Init()
    {


        // Clearing first removes the set scheduled on an earlier focus loss before the new ones
        // are added.
        CleanNotification();

        int fillUpHour = System.DateTime.Now.Hour + 3;
        string allMoney = "0";
        string money = "0";
        // Profit for one step is rev added 10800 times, kept as a numeric string through
        // CalculatorUtil.
        for (int i = 0; i < 10800; i++)
        {
            money = CalculatorUtil.Addition(money, MainUIForm.Current.rev);
        }
        int index = 1;
        while (index < 25)
        {
            while (fillUpHour >= 24)
            {
                fillUpHour -= 24;
            }
            // Hours 0 to 6 get no reminder. The hour checked is the one the reminder fires at, 3
            // hours per step after the start. Leaving at 22 checks 1, 4, then 7.
            if (fillUpHour > 6 && fillUpHour < 24)
            {
                string message = CustomParseLanguage.GetLanguage("It has been {0} hours since you left the game.");
                string title = CustomParseLanguage.GetLanguage("Dear Captain, your mining carts have generated {0} profit, collect it now！");
                allMoney = "0";
                // The total for this step is index times the step profit, so the third reminder
                // shows three steps' worth.
                for (int j = 0; j < index; j++)
                {
      
                    allMoney = CalculatorUtil.Addition(allMoney, money);
                }
        
                string profit = Unit2String.StringToUnit(allMoney, false);
                message = string.Format(message, 3*index);
                title = string.Format(title, profit);
                Debug.Log("注册推送:"+message+":"+title);

                // index is both the notification id, from 1 to 24, and the multiplier of the
                // delay, so the delays grow in equal steps.
                LocalNotification.SendNotification(index,(10800000*index), message, title, new Color32(0xff, 0x44, 0x44, 255), true, true, true, "", null, "default", new LocalNotification.Action[0]);

            }
            fillUpHour += 3;
            index++;
        }
    }


    /// <summary>
    /// 开始推送ios消息
    /// </summary>
    /// <param name="message"></param>
    /// <param name="dt"></param>
    /// <param name="isRepeatDay"></param>
    public static void StartPushIOSMessage(string message, System.DateTime dt, bool isRepeatDay )
    {
        NotificationMessage(message, dt, isRepeatDay);
    }
    public static void NotificationMessage(string message,System.DateTime newDate,bool isRepeatDay)
    {
        UnityEngine.iOS.LocalNotification localNotification = new UnityEngine.iOS.LocalNotification();
        localNotification.fireDate = newDate;
        localNotification.alertBody = message;
        if (isRepeatDay)
        {
            localNotification.repeatInterval = UnityEngine.iOS.CalendarUnit.Day;
        }
        UnityEngine.iOS.NotificationServices.ScheduleLocalNotification(localNotification);
    }
    private void CleanNotification()
    {
        LocalNotification.ClearNotifications();
        Debug.Log("清理推送");
    }
}
