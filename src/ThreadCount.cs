/** Simple enum for the number of threads the pathfinding should use. */
public enum ThreadCount {
	/** Number of processors minus 1 is the number of threads will be used for pathfinding. */
	AutomaticLowLoad = -1,
	/** Number of processors is the amount of threads that will be used for pathfinding. */
	AutomaticHighLoad = -2,
	/** No threads will be used for pathfinding. The coroutine will calculate all paths when they are queued. */
	None = 0,
	/** 1 thread will be used for pathfinding. */
	One = 1,
	/** 2 threads will be used for pathfinding. */
	Two = 2,
	/** 3 threads will be used for pathfinding. */
	Three = 3,
	/** 4 threads will be used for pathfinding. */
	Four = 4,
	/** 5 threads will be used for pathfinding. On Desktop, Mac OS or Linux builds */
	Five = 5,
	/** 6 threads will be used for pathfinding. On Desktop, Mac OS or Linux builds */
	Six = 6,
	/** 7 threads will be used for pathfinding. On Desktop, Mac OS or Linux builds */
	Seven = 7,
	/** 8 threads will be used for pathfinding. On Desktop, Mac OS or Linux builds */
	Eight = 8
}
