/** State of the path.
 * \ingroup pathfinders
 */
public enum PathState {
	/** Path has been created but it has not been initialized and added to the path queue yet */
	Created,
	/** Path is waiting to be processed */
	PathQueue,
	/** Path is being calculated */
	Processing,
	/** Path has been calculated and is waiting for it to be returned to where it was requested */
	ReturnQueue,
	/** Path has been returned to the Seeker component which requested it */
	Returned
}
