/// <summary>
/// Lazily created singleton holding one shared SettingVO; getInstance creates both on the first
/// call and returns that same instance afterwards.
/// </summary>
public class SettingData
{
	private static SettingData _instance;
	private SettingVO _voData;

	public SettingVO VoData
	{
		get
		{
			return _voData;
		}

		set
		{
			_voData = value;
		}
	}
		
	public static SettingData getInstance()
	{
		if (SettingData._instance == null) {
			SettingData._instance = new SettingData ();
			SettingData._instance.VoData = new SettingVO ();
		}
		return SettingData._instance;
	}
}
