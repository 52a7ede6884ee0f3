
/// <summary>
/// Staging script for a dispatch result scene, loaded through DataContainer. Each entry is a
/// command ("CHARA", "HOME" or "END") with its timed actions.
/// </summary>
public class DispatchResultStagingData {
	public Data[] StagingDatas;

	public class Data {
		/// <summary>"CHARA", "HOME" or "END".</summary>
		public string command;
		public ActionData[] actionDatas;
	}

	public class ActionData {
		/// <summary>"CREATE", "DISP", "EMOTION", "ANIM" or "VOICE".</summary>
		public string action;
		public int[] args;
		/// <summary>Seconds from the start of the scene.</summary>
		public float second;
	}
}
