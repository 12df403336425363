using UnityEngine;

public class UIWaitLoading : MonoBehaviour {

	public Transform goObjectTrs;
	public float startPositon = 0.44f;
	private bool flag = true;
	public GameObject[] PointObject;
	private int index;
	private float[] aplha = {0.75f,0.45f,0.25f,0.15f,0.1f};

	private Vector3 temp;
	void Start () {
		index = 0;
		temp = goObjectTrs.localPosition;
		// Advances the slide every 0.15 seconds, starting at once.
		InvokeRepeating("Repeat",0,0.15f);
	}
 
	
	private void changeAlpha(int t){
		for(int i=0;i<PointObject.GetLength(0);i++)
		{
			// Alpha fades with distance from point index; that distance must stay under the five
			// aplha entries.
			PointObject[i].guiTexture.color = new Color(0.5f,0.5f,0.5f,aplha[Mathf.Abs(i-t)]);
		}
	}
   
	
	void Repeat(){
		if(flag){
			goObjectTrs.localPosition = temp;
			temp = goObjectTrs.localPosition;
			temp.x += 0.03f;
			changeAlpha(index);
			index++;
			if(temp.x>0.55){
				flag = false;
			}
		}else{
			goObjectTrs.localPosition = temp;
			temp = goObjectTrs.localPosition;
			temp.x -= 0.03f;
			changeAlpha(index);
			index--;
			if(temp.x<=0.44){
				flag = true;
			}
		}
	}
}
