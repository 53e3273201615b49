/*
 * Draws the checkpoint path in the editor. Children named after this object with suffixes _1, _2
 * and so on are joined in order by lines, with a wire sphere of radius 5 on each but the first.
 */
using UnityEngine;

public class pathDrawer : MonoBehaviour {
	
	public Color pathcolor;
	public  Transform[] targets ;
	
	void OnDrawGizmos () {
		
		Gizmos.color = pathcolor;
		
		targets = new Transform[ transform.childCount] ;
		
		for ( int i = 0 ; i < transform.childCount ; i++){
			targets[i] = transform.Find(this.gameObject.name + "_" + (i+1));
			
			if (i > 0 && targets[i-1] != null && targets[i] != null){
				
				Gizmos.DrawLine (targets[i-1].position , targets[i].position);
				Gizmos.DrawWireSphere (targets[i].position,5);
			}
		}
		

	}//oddg
}//class
