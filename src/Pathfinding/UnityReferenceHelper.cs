using UnityEngine;
using Pathfinding;

using Pathfinding.Serialization;

namespace Pathfinding {
	[ExecuteInEditMode]
	/** Class used for identifying objects persistent over sessions.
	 * This class generates a GUID for itself in Awake if it has not already been set
	 * and makes sure that no other UnityReferenceHelper has the same GUID (can happen when duplicating an object) */
	public class UnityReferenceHelper : MonoBehaviour {
		/** GUID for this object.
		 * Guaranteed to be unique during Awake.*/
		[SerializeField][HideInInspector]
		string guid;
		
		/** Returns the GUID for this object.
		 * Guaranteed to be unique during Awake.*/
		public string GetGUID () {
			return guid;
		}
		
		public void Awake () {
			Reset ();
		}
		
		public void Reset () {
			// An unset GUID gets a fresh one. A set GUID is compared with every other helper, so a
			// duplicated object receives a new GUID.
			if (guid == null || guid == string.Empty) {
				guid = Pathfinding.Util.Guid.NewGuid().ToString();
				Debug.Log ("Created new GUID - "+guid);
			} else {
				UnityReferenceHelper[] helpers = FindObjectsOfType(typeof(UnityReferenceHelper)) as UnityReferenceHelper[];
				foreach (UnityReferenceHelper helper in helpers) {
					if (helper != this && guid == helper.guid) {
						
						// No two helpers can have the same GUID
						// this can happen if the object is duplicated for example
						
						guid =  Pathfinding.Util.Guid.NewGuid().ToString();
						Debug.Log ("Created new GUID - "+guid);
						// Stops at the first clash, and the regenerated GUID is not compared
						// again.
						return;
					}
				}
			}
		}
	}
}
