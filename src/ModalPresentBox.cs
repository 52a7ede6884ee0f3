/// <summary>
/// プレゼントボックス。
/// </summary>
public class ModalPresentBox : ModalBase
{
	/// <summary>
	/// One present, as listed by IModalPresentBoxConnection's callbacks.
	/// </summary>
	public class PresentInfo
	{
	}
}
