/*
 * Applies a usage limit that a remote service can set. Start counts this launch, quits if the
 * clock looks set back, and restores the last saved limit. Query then asks the service by appName
 * and hands over to Limit, so a failed query keeps the saved or Inspector limit. A date limit is
 * rechecked every limitInterval seconds, and an open-count limit is checked once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class ApplicationLimit : MonoBehaviour
{
    public const string LimitUrl = "http://appmanager.example/limit?name=";

    public const string OpenCountKey = "OpenCount";
    public const string LastRunDateKey = "LastRunDate";
    public const string LastLimitTypeKey = "LastLimitType";
    public const string LastLimitValueKey = "LastLimitValue";

    public enum LimitType
    {
        NoLimit = 0,
        DateLimit = 1,
        OpenCountLimit = 2,
    }

    public string appName;

    public LimitType limitType;
    public string limitValue;

    public float limitInterval = 10.0f;

    private int openCount;

    void Start()
    {
        openCount = PlayerPrefs.HasKey(OpenCountKey) ? PlayerPrefs.GetInt(OpenCountKey) : 0;
        openCount++;
        PlayerPrefs.SetInt(OpenCountKey, openCount);
        DateTime todayDate = DateTime.Today;
        if (PlayerPrefs.HasKey(LastRunDateKey) == true)
        {
            DateTime lastDate = DateTime.Parse(PlayerPrefs.GetString(LastRunDateKey));
            // A today earlier than the last saved run date is treated as a clock set back, and the
            // app quits before saving the new date.
            if (todayDate < lastDate)
            {
                Debug.LogError("Modify date,quit");
                Application.Quit();
                return;
            }
        }

        PlayerPrefs.SetString(LastRunDateKey, todayDate.ToString());
        if (PlayerPrefs.HasKey(LastLimitTypeKey) == true)
        {
            limitType = (LimitType)PlayerPrefs.GetInt(LastLimitTypeKey);
        }

        if (PlayerPrefs.HasKey(LastLimitValueKey) == true)
        {
            limitValue = PlayerPrefs.GetString(LastLimitValueKey);
        }
        StartCoroutine("Query");
    }

    IEnumerator Query()
    {
        string url = LimitUrl + appName;
        WWW www = new WWW(url);
        yield return www;

        // A body of the literal text error counts as a failure, like a network error.
        if (string.IsNullOrEmpty(www.error) == true && www.text != "error")
        {
            // type and value are read as JSON strings, and both are saved for the next launch.
            LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(ModifyJsonText(www.text));
            int type = int.Parse((string)jsonData["type"]);
            limitType = (LimitType)type;
            limitValue = (string)jsonData["value"];
            PlayerPrefs.SetInt(LastLimitTypeKey, type);
            PlayerPrefs.SetString(LastLimitValueKey, limitValue);
        }
        else
        {
            Debug.LogWarning(string.Format("{0} get error.", url));
        }

        StartCoroutine("Limit");
    }

    IEnumerator Limit()
    {
        if (limitType == LimitType.DateLimit)
        {
            // This loop never exits, so a date limit never reaches the open-count check.
            while (true)
            {
                DateTime date1 = DateTime.Parse(limitValue);
                DateTime date2 = DateTime.Today;
                TimeSpan span = date1 - date2;
                // On the limit day span.Days is 0, so the app keeps running; ApplicationExit.Quit
                // is called from the next day on.
                if (span.Days < 0)
                {
                    ApplicationExit.Quit();
                }
                yield return new WaitForSeconds(limitInterval);
            }
        }
        int maxOpenCount = 0;
        // openCount includes this launch, so with a limit of 5 the fifth launch calls
        // ApplicationExit.Quit. An unparsable value skips the check.
        if (limitType == LimitType.OpenCountLimit && int.TryParse(limitValue,out maxOpenCount) && openCount >= maxOpenCount)
        {
            ApplicationExit.Quit();
        }
    }

    string ModifyJsonText(string text)
    {
        string newText = text.Replace("&quot;", "\"");
        return newText;
    }

}
