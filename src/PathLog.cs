/** Desired detail in path logging. */
public enum PathLog {
	/** Logs just the basics. Still this logs quite often. Use the InGame mode to log directly in game when playing. */
	None,
	/** Logs basic information */
	Normal,
	/** Logs all significant node information */
	Heavy,
	/** Prints debug lines to the screen. Useful for debugging when you cannot look at log files because e.g you are running on an iPhone */
	InGame,
	/** Special mode. Works like OnlyErrors in play mode, but ignores erroreus paths in editor while the game is not playing. */
	OnlyErrors
}
