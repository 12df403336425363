/*
 * Drives a loading indicator: every 0.15 seconds a transform steps 0.03 along local x between two
 * bounds, and the point textures dim with distance from a moving index.
 */
using UnityEngine;

public class UIWaitLoading : MonoBehaviour {

	public Transform goObjectTrs;
	public float startPositon = 0.44f;
	private bool movingRight = true;
	public GameObject[] PointObject;
	private int index;
	private float[] aplha = {0.75f,0.45f,0.25f,0.15f,0.1f};

	private Vector3 nextPosition;
	void Start () {
		index = 0;
		nextPosition = goObjectTrs.localPosition;
		InvokeRepeating("Repeat",0,0.15f);
	}
 
	
	/// <summary>
	/// Point i gets grey at alpha aplha[|i - t|], so with t = 1 point 1 shows 0.75 and points 0 and
	/// 2 show 0.45.
	/// </summary>
	private void changeAlpha(int t){
		for(int i=0;i<PointObject.GetLength(0);i++)
		{
			PointObject[i].guiTexture.color = new Color(0.5f,0.5f,0.5f,aplha[Mathf.Abs(i-t)]);
		}
	}
   
	
	void Repeat(){
		if(movingRight){
			goObjectTrs.localPosition = nextPosition;
			nextPosition = goObjectTrs.localPosition;
			nextPosition.x += 0.03f;
			changeAlpha(index);
			index++;
			if(nextPosition.x>0.55){
				movingRight = false;
			}
		}else{
			goObjectTrs.localPosition = nextPosition;
			nextPosition = goObjectTrs.localPosition;
			nextPosition.x -= 0.03f;
			changeAlpha(index);
			index--;
			if(nextPosition.x<=0.44){
				movingRight = true;
			}
		}
	}
}
