/** Defines possible completion states of a path */
public enum PathCompleteState {
	/// <summary>
	/// NotCalculated is value 0, the default for a new or unset field.
	/// </summary>
	NotCalculated,
	Error,
	Complete,
	Partial
}
