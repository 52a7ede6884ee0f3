// Stand-in for the Google Analytics plug-in's exception hit (ExceptionHitBuilder): keeps the
// description that GoogleAnalyticsV4.LogException prints.
public class ExceptionHitBuilder
{
	private string exceptionDescription = string.Empty;

	public ExceptionHitBuilder SetExceptionDescription(string exceptionDescription)
	{
		this.exceptionDescription = exceptionDescription;
		return this;
	}

	public string GetExceptionDescription()
	{
		return exceptionDescription;
	}
}
