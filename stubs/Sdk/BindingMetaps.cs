// Stand-in for the Metaps analytics binding (BindingMetaps): events and spends print instead of
// being sent.
using System;

public static class BindingMetaps
{
	public static void sendEvent(string category, string name, int value = 1)
	{
		Console.WriteLine("[Metaps] event " + category + "/" + name + "/" + value);
	}

	public static void sendSpend(string category, string name, int value)
	{
		Console.WriteLine("[Metaps] spend " + category + "/" + name + "/" + value);
	}
}
