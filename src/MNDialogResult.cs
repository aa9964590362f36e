/// <summary>
/// Lists outcomes a dialog reports: yes, no, rated, remind, declined or closed.
/// </summary>
public enum MNDialogResult {
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
	CLOSED = 5,
}
