/*
 * Sets a serialized Animator bool parameter to true at start, then reads it back and logs when the
 * value did not take.
 */
using UnityEngine;

namespace zen.src.zen.match.renderer
{
	public class SetAnimatorBool : MonoBehaviour
	{
		[SerializeField] private string parameter;
		
		void Start () 
		{
			GetComponent<Animator>().SetBool(this.parameter, true);
			// A false read-back means the set had no effect, such as when the Animator lacks this
			// parameter.
			if(!GetComponent<Animator>().GetBool(this.parameter)) 
			{
				UnityEngine.Debug.Log("[SetAnimatorBool] " + gameObject.name + " does not have animator with property!", gameObject);
			}
		}
	}
}
