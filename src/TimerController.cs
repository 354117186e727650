/*
 * Counts down to endTime, a millisecond timestamp, against TimeUtility.ServerTs. Each frame it
 * writes the remaining time into the UILabel as a format string plus localization parameters.
 * Start binds UpdateTime to the days or hours formatter according to formatType, and Update calls
 * it while time remains. After expiry it can show messageWhenReacheZero once turns reach the
 * maxHearts parameter, and it raises TimeOver on each such frame.
 */
using UnityEngine;

[RequireComponent (typeof(UILabel))]
public class TimerController : MonoBehaviour {
    public enum FormatType
    {
        DhmsFormatType,
        HmsFormatType
    }

    public delegate void TimeOverDelegate();
    private delegate void UpdateTimeDelegate(float tempEndTime);
    
    public string messageWhenReacheZero;
    public string additionalText = string.Empty;

    public event TimeOverDelegate TimeOver;
    private UpdateTimeDelegate UpdateTime;

	/// <summary>
	/// In milliseconds, the same unit as ServerTs, as the division by 1000 in Update shows.
	/// </summary>
	protected long endTime;
    protected UILabel label;
	
    public FormatType formatType;

	// Use this for initialization
	void Start () {
        label = GetComponent<UILabel>();
        
        switch(formatType)
        {
            case FormatType.DhmsFormatType:
            default:
                // default shares this case, so any value other than HmsFormatType uses the days
                // formatter.
                UpdateTime += UpdateDhmsFormat;
                break;
            case FormatType.HmsFormatType:
                UpdateTime += UpdateHmsFormat;
                break;
        }
	}

    public void SetEndTime(long endTime) {
        this.endTime = endTime;
    }
    public long GetEndTime()
    {
        return this.endTime;
    }

    // Update is called once per frame
    void Update() {
        // Remaining seconds: an endTime 90,000 ms ahead of ServerTs gives 90.
        float tempEndTime = (this.endTime - TimeUtility.ServerTs) / 1000f;
        if (tempEndTime <= 0)
        {
            if (messageWhenReacheZero != null)
            {
                // An empty message becomes "00:00", while a null message skips the label entirely.
                if (messageWhenReacheZero == string.Empty) messageWhenReacheZero = "00:00";

                //aca verificamos si podemos setear el texto que nos manda el timer controller.
                int maximumPilots = int.Parse(DataModel.current.GameParameters["maxHearts"].Value);
                int turnos = Singleton<UserProfileManager>.instance.userProfile.GetTurns();
                // The label changes only when turns reach maxHearts, which is parsed as an int.
                // Otherwise the last countdown text stays.
                if (maximumPilots <= turnos)
                {
                    label.text = this.additionalText + messageWhenReacheZero;
                }
            }
            else
            {
                tempEndTime = 0f;
            }
            if (TimeOver != null)
            {
                this.TimeOver();
            }
        }
        else
        {
            UpdateTime(tempEndTime);
		}
    }

    protected void UpdateDhmsFormat(float tempEndTime)
    {
        // Each unit is subtracted before the next one is computed: 90061 s gives 1 day, 1 hour, 1
        // minute and 1 second.
        int days = Mathf.FloorToInt(tempEndTime / 86400f); tempEndTime -= days * 3600 * 24;
        int hours = Mathf.FloorToInt(tempEndTime / 3600f); tempEndTime -= hours * 3600;
        int minutes = Mathf.FloorToInt(tempEndTime / 60f); tempEndTime -= minutes * 60;
        int seconds = Mathf.FloorToInt(tempEndTime);
        
        // Every branch below overwrites this text.
        label.text = this.additionalText + "{0}:{1:00}:{2:00}:{3:00}";
        // From one day up, only the day count is shown. Below a day, hours appear only when
        // nonzero: 3725 s gives "1:02:05" and 125 s gives "02:05".
        if(days == 1)
        {
            label.text = this.additionalText + "{0} day";
            label.SetLocalizationParameters(days);
        }
        else if(days > 1)
        {
            label.text = this.additionalText + "{0} days";
            label.SetLocalizationParameters(days);
        }
        else
        {
            if (hours > 0)
            {
                label.text = this.additionalText + "{0}:{1:00}:{2:00}";
            }
            else
            {
                label.text = this.additionalText + "{1:00}:{2:00}";
            }
            label.SetLocalizationParameters(hours, minutes, seconds);
        }


        
    }

    private void UpdateHmsFormat(float tempEndTime)
    {
        // Hours are not capped at a day, so 90061 s shows "25:01:01".
        int hours = Mathf.FloorToInt(tempEndTime / 3600f); tempEndTime -= hours * 3600;
        int minutes = Mathf.FloorToInt(tempEndTime / 60f); tempEndTime -= minutes * 60;
        int seconds = Mathf.FloorToInt(tempEndTime);
        
        if (hours > 0)
        {
            label.text = this.additionalText + "{0}:{1:00}:{2:00}";
        }
        else
        {
            label.text = this.additionalText + "{1:00}:{2:00}";
        }
        label.SetLocalizationParameters(hours, minutes, seconds);
    }


	
}
