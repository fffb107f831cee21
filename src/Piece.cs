/*
 * Drives one spinning, falling block. Update spins it around Y each frame. The MyUpdate coroutine,
 * started in Awake, ticks every 0.01 s and, while isFall is set, moves the block down toward a
 * world height derived from targetY. BeginToFall schedules FallRightNow by name after a delay, and
 * FallRightNow sets isFall and shows the renderer.
 */
using UnityEngine;
using System.Collections;

public class Piece : MonoBehaviour {
	
	public int type;		//方块类型
	public string targetX;	//下落的目的X坐标
	public string targetY;	//下落的目的Y坐标
	public string currentY;	//下落的当前Y坐标

	public bool isFall;		//是否正在下落
	public bool isSuppliment; 	//是否是因为补充而创建的
	public bool isRotate; 	//是否可以旋转
	public bool initFall;  //处理第一屏下落
	public bool supplimentFall; //处理补充方块下落
	private float fSpeed;
	private Transform tfMy;
	private Vector3 v3ForRotate = new Vector3 (0, 0, 0);
	private WaitForSeconds wait = new WaitForSeconds(0.01f);
	void Awake () {
		isFall = false; 
		isRotate = true;
		// The rate is negative, between -200 and -150 degrees per second, so blocks spin the same
		// way at slightly different speeds.
		fSpeed = Random.Range (-200f, -150f);
		initFall = false;
		supplimentFall = false;
		if(name != "digger" && name != "tmpGo"){
			gameObject.transform.Rotate(new Vector3(0, Random.Range(0f, 360f), 0));
		}
		tfMy = transform;
		StartCoroutine (MyUpdate());
	}

	void Update () { //每一帧统一调转方块
			// Blocks named digger or tmpGo, and blocks of type 15, do not spin here. A digger
			// spins at five times its rate even after Stop clears isRotate.
			if(isRotate && name !="digger" && name != "tmpGo" && type!=15)
			{
				v3ForRotate.y = Time.deltaTime * fSpeed;
				tfMy.Rotate(v3ForRotate);
			}
			else if(name=="digger")
			{
				v3ForRotate.y = Time.deltaTime * fSpeed*5;
				tfMy.Rotate(v3ForRotate);
			}
	}

	IEnumerator MyUpdate(){
		while (true) {
			if (isFall) {//方块正在下落
				// Rows sit 0.7 apart starting from -2.2, so targetY "3" gives -2.2 + 2.1 = -0.1.
				// The top row, equal to int_grid, instead takes a fixed height chosen by screen
				// scale.
				float targetPOS = -2.2f+float.Parse(targetY)*0.7f;
				if(float.Parse(targetY) == GlobalClass.GameClass.int_grid){
					if(GlobalClass.GameClass.f_screenScale > 1.7){
						targetPOS = 2.6f;
					}else if(GlobalClass.GameClass.f_screenScale > 1.6f && GlobalClass.GameClass.f_screenScale < 1.7f){
						targetPOS = 2.64f;
					}else if(GlobalClass.GameClass.f_screenScale > 1.4f && GlobalClass.GameClass.f_screenScale < 1.6f){
						targetPOS = 2.56f;
					}else if(GlobalClass.GameClass.f_screenScale == 1.6f){
						targetPOS = 2.56f;
					}else if(GlobalClass.GameClass.f_screenScale < 1.4f){
						targetPOS = 2.46f;
					}
				}

				float SpeedChangeY = transform.position.y-targetPOS;
				if(SpeedChangeY > PieceSpeed.Speed.fallSpeed){
					gameObject.transform.Translate (0, -PieceSpeed.Speed.fallSpeed, 0);
				}
				else{
					// Near the target the block moves the remaining distance plus 0.01, so the
					// test below passes and the fall ends. For example, from y 0.05 toward -0.1 it
					// moves 0.16 and lands at -0.11.
					gameObject.transform.Translate (0, -SpeedChangeY-0.01f, 0);
				}
				if(transform.position.y <= targetPOS){//修正误差
					currentY = targetY;
					isFall = false;
				}
			}
			yield return wait;
		}
	}

	void UpdateTargetY(){
		// Moves the target one row down and renames the object to match, so targetX "2" with
		// targetY "4" gives "x2y3".
		targetY = (int.Parse(targetY) - 1) + "";
		name = "x" + targetX + "y" + targetY;
	}

	void BeginToFall(float delay){
		Invoke ("FallRightNow", delay);
	}

	void FallRightNow(){
		// The shared fall sound starts only if it is not already playing, so many blocks falling
		// together do not restart it.
		if(!MusicSwitch.AudioIsPlay(GlobalClass.MusicInfo.Go_Radio_Down))
		{
			MusicSwitch.playAudio(GlobalClass.MusicInfo.Go_Radio_Down);
		}
		isFall = true;
		if(!renderer.enabled)
		{
			renderer.enabled = true;
		}
	}

	void StartRotate(){
		isRotate = true;
	}

	void Stop(){
		isRotate = false;
	}
}
