/*
 * Holds one shared set of static timing values, plus two presets that each overwrite all of them:
 * SetQuickSpeed and SetSlowSpeed. The values are static fields on the nested Speed struct, so
 * every reader sees whichever preset ran last. They stay zero until a preset is applied. Apart
 * from fallSpeed, the slow preset uses a larger value than the quick one for every field.
 */
using UnityEngine;
public	class	PieceSpeed{
	/// <summary>
	/// Static fields on a struct act as process-wide values, so they are read without creating a
	/// Speed instance.
	/// </summary>
	public struct Speed {
		public static float fallSpeed;
		public static float StartNewGroup0 ;
		public static float StartNewGroup1 ;
		public static float StartNewGroup2 ;
		public static float NewGroup ;
		public static float StartShowRoundBallance0 ;
		public static float StartShowRoundBallance1 ;
		public static float StartShowRoundBallance2 ;
		public static float DeleteDiggerAni ;
		public static float DeleteAnimation ;
		public static float ShowUpFall ;
		public static float DiggerFallBallance;
		public static float FallBallance ;
		public static float OnPayPress ;
		public static float OnSplitEnd;

		public static float FallTime0 ;
		public static float FallTime1 ;
		
	}

	/// <summary>
	/// Applies the faster preset. Its staggered StartNewGroup values rise 1.4, 2, then 3.4.
	/// </summary>
	public	static	void	SetQuickSpeed () {
		PieceSpeed.Speed.fallSpeed					=	1f	;
		PieceSpeed.Speed.StartNewGroup0	 			=	1.4f	;
		PieceSpeed.Speed.StartNewGroup1 				=	2f	;
		PieceSpeed.Speed.StartNewGroup2 				=	3.4f	;
		PieceSpeed.Speed.NewGroup 						=	0.5f	;
		PieceSpeed.Speed.StartShowRoundBallance0 		=	1.4f	;
		PieceSpeed.Speed.StartShowRoundBallance1 		=	2f	;
		PieceSpeed.Speed.StartShowRoundBallance2 		=	3f	;
		PieceSpeed.Speed.DeleteDiggerAni 				=	0.5f	;
		PieceSpeed.Speed.DeleteAnimation 				=	0.5f	;
		PieceSpeed.Speed.ShowUpFall 					=	0.5f	;
		PieceSpeed.Speed.FallBallance 					=	0.5f	;
		PieceSpeed.Speed.DiggerFallBallance				=	0.5f	;
		PieceSpeed.Speed.OnPayPress						=	0.4f	;

		PieceSpeed.Speed.OnSplitEnd						=	0.6f	;
		
		PieceSpeed.Speed.FallTime0						=	0.05f	;
		PieceSpeed.Speed.FallTime1						=	0.05f	;
	}
	
	/// <summary>
	/// Applies the slower preset. For example, it doubles FallTime0 from 0.05 to 0.1 and halves
	/// fallSpeed to 0.5.
	/// </summary>
	public static void SetSlowSpeed () {
		PieceSpeed.Speed.fallSpeed						=	0.5f	;
		PieceSpeed.Speed.StartNewGroup0	 				=	2.2f	;
		PieceSpeed.Speed.StartNewGroup1 				=	3.2f	;
		PieceSpeed.Speed.StartNewGroup2 				=	4.4f	;
		PieceSpeed.Speed.NewGroup 						=	1f	;
		PieceSpeed.Speed.StartShowRoundBallance0 		=	2f	;
		PieceSpeed.Speed.StartShowRoundBallance1 		=	2.8f	;
		PieceSpeed.Speed.StartShowRoundBallance2 		=	3.8f	;
		PieceSpeed.Speed.DeleteDiggerAni 				=	0.9f	;
		PieceSpeed.Speed.DeleteAnimation 				=	0.9f	;
		PieceSpeed.Speed.ShowUpFall 					=	0.9f	;
		PieceSpeed.Speed.FallBallance 					=	0.9f	;
		PieceSpeed.Speed.DiggerFallBallance				=	0.9f	;
		PieceSpeed.Speed.OnPayPress						=	0.8f	;

		PieceSpeed.Speed.OnSplitEnd						=	1f	;
		
		PieceSpeed.Speed.FallTime0						=	0.1f	;
		PieceSpeed.Speed.FallTime1						=	0.1f	;
	}
}
