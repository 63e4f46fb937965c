/*
 * Writes the selected item string to the Unity console whenever OnSelectionChange runs.
 */
using UnityEngine;

public class DropDownMenu : MonoBehaviour 
{
		private void Start () 
		{
		}

		void OnSelectionChange(string selectedItem){
				Debug.Log(selectedItem);
		}
}
