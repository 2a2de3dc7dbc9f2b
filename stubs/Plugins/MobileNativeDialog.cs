// Stand-in for the native dialog plugin's phone popup: it prints the question, and the host's
// yes / no answers the one that is open.
using System;

public enum MNDialogResult { YES, NO }

public class MobileNativeDialog
{
	static MobileNativeDialog open;

	public event Action<MNDialogResult> OnComplete;

	public MobileNativeDialog(string title, string message)
	{
		Console.WriteLine("[Dialog] " + title + ": " + message);
		open = this;
	}

	/// <summary>Answers the open dialog; false when none is open.</summary>
	public static bool Answer(MNDialogResult result)
	{
		MobileNativeDialog dialog = open;
		open = null;
		if (dialog != null && dialog.OnComplete != null)
			dialog.OnComplete(result);
		return dialog != null;
	}
}
