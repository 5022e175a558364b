/// <summary>
/// Static debug, error and warning methods, each accepting a message and doing nothing with it.
/// </summary>
public class Log
{
	public static void D(string Message) 
	{

	}
	public static void E(string Message)
	{

	}
	public static void W(string Message)
	{
	}
}
