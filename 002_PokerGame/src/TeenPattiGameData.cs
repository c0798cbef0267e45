/// <summary>
/// State and helpers of the teen patti table.
/// </summary>
public class TeenPattiGameData
{
    private static readonly TeenPattiGameData instance = new TeenPattiGameData();

    public int TemplateId;

    public static TeenPattiGameData Instance
    {
        get
        {
            return instance;
        }
    }

    public string getChatTemplateData(string msgName)
    {
        return null;
    }
}
