/// <summary>
/// One online motion message ('D'), sent and read as JSON by LitJson, which maps these public fields.
/// </summary>
public class DataCom
{
	public int Type;
	public int ids;					// sender's player slot, picks the motion list
	public int netId;
	public double startTime;
}
