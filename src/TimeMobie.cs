/// <summary>
/// A time span as the gift board shows it.
/// </summary>
public class TimeMobie {
	public int hour;
	public int minute;
	public int second;
}
