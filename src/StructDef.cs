/*
 * Plain value structs for view frustum and window parameters, plus ZOrder, a table of
 * draw-priority constants for screen elements.
 */
namespace Mellavia
{

public struct	ViewFrustumParam { public float zNear, zFar,	 xMin_on_zNear, xMax_on_zNear, yMin_on_zNear, yMax_on_zNear;		};	// 西方より借りた構造体
public struct	ViewWindowParam	 { public float zNear, zFar, xMin, xMax, yMin, yMax, xOffset, yOffset;			};
public struct	ViewStatusParam	 { public ViewFrustumParam Frustum;	public ViewWindowParam Window;				};


//  描画優先度(デフォルトは1000)
public static class ZOrder
{
	public const int BG				= 1000;
	public const int CHIP_TOWER		= 800;
	public const int BET_TOWER		= 500;
	public const int COIN			= 400;
	public const int CARDS			= 300;
	public const int STATUS			= 200;
	public const int NUMBER			= 150;
	public const int TEXT_BG		= 140;
	public const int TEXT			= 100;

	/// <summary>
	/// Mission values, 80 down to 50, all lie below TEXT, so the mission group sorts apart from
	/// every main-screen value.
	/// </summary>
	public const int MISSION_BG			= 80;
	public const int MISSION_CHIP_TOWER	= 70;
	public const int MISSION_COIN		= 60;
	public const int MISSION_TEXT		= 50;

}	// ZOrder

}	// namespace Mellavia
