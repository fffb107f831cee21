/*
 * Component with one private string handler whose body is empty.
 */
using UnityEngine;

public class BetController : MonoBehaviour {
    
	private void ControllerBy102 (string str)
	{

	}
}
