/*
 * Holds one shared copy of a switch pop-up's settings, filled from whichever of three game message
 * types arrived. Callers reach it through Instance, which creates it on first access, and then
 * call a SetData overload. Each overload overwrites the four scalar fields and rebuilds the option
 * list, so readers see only the latest message's values.
 */
using System.Collections.Generic;

public class SwitchPopUpResponseCommon
{
    /// <summary>
    /// Stays null until Instance is first read, and the private constructor leaves Instance as the
    /// only way to create the object.
    /// </summary>
    private static SwitchPopUpResponseCommon instance = null;

    private SwitchPopUpResponseCommon()
    {
    }

    public int showPopUp { get; set; }
    public string header { get; set; }
    public string content { get; set; }
    public long autoclosure { get; set; }

    /// <summary>
    /// This one list object is reused across SetData calls and cleared rather than replaced, so a
    /// caller holding a reference to it sees the new options.
    /// </summary>
    public List<SwitchTableDetailCommon> availableSwitchOPtion = new List<SwitchTableDetailCommon>();

    public static SwitchPopUpResponseCommon Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SwitchPopUpResponseCommon();
            }
            return instance;
        }
    }

    public void SetData(TeenpattiMessage.SwitchPopUpResponse switchpopUpResponse)
    {
        this.showPopUp = switchpopUpResponse.showPopUp;
        // Two spaces are prepended, so a header of "Switch" is stored as "  Switch".
        this.header = "  " + switchpopUpResponse.header;
        this.content = switchpopUpResponse.content;
        this.autoclosure = switchpopUpResponse.autoclosure;

        // Clearing first stops options from an earlier message from piling up. An empty incoming
        // list leaves this list empty.
        availableSwitchOPtion.Clear();
        for (int i = 0; i < switchpopUpResponse.availableSwitchOPtion.Count; i++)
        {
            availableSwitchOPtion.Add(new SwitchTableDetailCommon(switchpopUpResponse.availableSwitchOPtion[i]));
        }
    }

    /// <summary>
    /// Same mapping as the overload above, applied to the poker message type.
    /// </summary>
    public void SetData(PokerMessage.SwitchPopUpResponse switchpopUpResponse)
    {
        this.showPopUp = switchpopUpResponse.showPopUp;
        this.header = "  " + switchpopUpResponse.header;
        this.content = switchpopUpResponse.content;
        this.autoclosure = switchpopUpResponse.autoclosure;

        availableSwitchOPtion.Clear();
        for (int i = 0; i < switchpopUpResponse.availableSwitchOPtion.Count; i++)
        {
            availableSwitchOPtion.Add(new SwitchTableDetailCommon(switchpopUpResponse.availableSwitchOPtion[i]));
        }
    }

    /// <summary>
    /// Same mapping again, for the rummy message type.
    /// </summary>
    public void SetData(RummyMessage.SwitchPopUpResponse switchpopUpResponse)
    {
        this.showPopUp = switchpopUpResponse.showPopUp;
        this.header = "  " + switchpopUpResponse.header;
        this.content = switchpopUpResponse.content;
        this.autoclosure = switchpopUpResponse.autoclosure;

        availableSwitchOPtion.Clear();
        for (int i = 0; i < switchpopUpResponse.availableSwitchOPtion.Count; i++)
        {
            availableSwitchOPtion.Add(new SwitchTableDetailCommon(switchpopUpResponse.availableSwitchOPtion[i]));
        }
    }
}
