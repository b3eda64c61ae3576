/*
 * Path objects are linked through next into a stack that many threads can push to without locks.
 * PopAll takes the whole chain at once, with the most recently pushed item first.
 */
using System.Threading;

namespace Pathfinding {
	namespace Util {
		/** Thread safe stack using Interlocked.CompareExchange */
		public class LockFreeStack {
			
			public Path head;

			public void Push (Path p) {
				while (true) {
		        
			        p.next = head;
			        // The swap succeeds only if head still equals the value read. Otherwise
			        // another thread changed it, and the loop links p again and retries.
			        if (Interlocked.CompareExchange (ref head,p,p.next) == p.next) {
			            break;
			        }
			    }
			}
			
			public Path PopAll () {
				return Interlocked.Exchange (ref head, null);
			}
		}
	}
}
