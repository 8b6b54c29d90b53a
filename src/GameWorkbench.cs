/*
 * Tags an object as a workbench of one type, which PlaceItem uses to unlock that bench in
 * CraftManager.
 */
using UnityEngine;
using System.Linq;
public class GameWorkbench : MonoBehaviour
{
		public GameItems.Workbench type;

		void Reset(){
			// In the editor, picks the Workbench whose name equals the object's name; with no
			// match, FirstOrDefault gives the enum's zero value, and a Null result leaves type
			// unchanged.
			var workbench = System.Enum.GetValues (typeof(GameItems.Workbench)).Cast<GameItems.Workbench> ().FirstOrDefault (x => x.ToString () == gameObject.name);
			if(workbench!=GameItems.Workbench.Null) type	= workbench;
		}
}
