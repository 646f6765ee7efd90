/*
 * Holds the scene's people prefabs in a static instance and hands them out in turn, starting from
 * a random index chosen in Start.
 */
using UnityEngine;

public class PeoplesResource : MonoBehaviour
{
		public GameObject[] prefabs;

		private static PeoplesResource INSTANCE;


		private static int randomId ;
		// Use this for initialization
		void Start ()
		{
				INSTANCE = this;
				
				randomId = Random.Range (0, INSTANCE.prefabs.Length) ;
		}

		// Update is called once per frame
		void Update ()
		{
		
		}

		public static GameObject getRandomPrefab ()
		{
				// With three prefabs and randomId 2, the next call yields index 0. Before Start
				// has set the instance, the method returns null.
				randomId +=1 ;

				if (!INSTANCE)
						return null;

				if(randomId==INSTANCE.prefabs.Length)
					randomId = 0 ;
				
				return INSTANCE.prefabs [randomId];
		}

		public static GameObject getPrefab (int id)
		{
				if (id < INSTANCE.prefabs.Length)
						return INSTANCE.prefabs [id];
				else
						return null;
		}

}
