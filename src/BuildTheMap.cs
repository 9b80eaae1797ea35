/*
 * Builds a grid of cells from a text map and answers where a building may stand. CreatMap runs
 * once, on Awake or on the first MapVec read, instantiating one cell per character and sending it
 * the kind and coordinates. Dragging snaps the building to the nearest cell and rechecks the
 * footprint. SaveBuild and DeletBuild set or clear the occupied flag on each cell of a footprint.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 基地地图：格子种类读自 Resources/MapKinds.txt（一行一排 y，一个数字一格 x）。
/// 0 不显示，1、2 主建筑可建（1 装饰也可建），3 车位，4 装饰。
/// 建筑占格从所在格 (x,y) 向 x、y 增大方向铺开。
/// </summary>
public class BuildTheMap : MonoBehaviour
{
	//格子预设（带 GGMes 和它的 pic）
	public GameObject ge;
	//相邻格子的间距（斜45度地图）
	public Vector2 geSize = new Vector2(80f, 40f);
	GGMes[,] map;
	//当前位置是否可建
	public bool canBuild;
	//拖动中最后一个可建的格子
	public Vector2 saveVec;
	//按下点与建筑的偏移
	public Vector3 dic_point;

	/// <summary>
	/// Builds the grid on first use, so callers can reach it before Awake has run.
	/// </summary>
	public GGMes[,] MapVec {
		get {
			if (map == null)
				CreatMap ();
			return map;
		}
	}

	void Awake ()
	{
		if (map == null)
			CreatMap ();
	}

	void CreatMap ()
	{
		List<string> rows = new List<string> ();
		// Blank lines are dropped and each kept row is trimmed; the first row's length sets the
		// width of the map.
		foreach (string s in Resources.Load ("MapKinds").ToString ().Split ('\n')) {
			if (s.Trim ().Length > 0)
				rows.Add (s.Trim ());
		}
		// The array is indexed [x, y]: width first, then the number of rows.
		map = new GGMes[rows [0].Length, rows.Count];
		for (int y = 0; y < rows.Count; y++) {
			for (int x = 0; x < rows [0].Length; x++) {
				GameObject a = Instantiate (ge) as GameObject;
				a.name = x + "_" + y;
				a.transform.parent = transform;
				a.transform.localScale = new Vector3 (1f, 1f, 1f);
				// Diamond layout with the default 80x40 spacing: cell (1,0) sits at (40,20), cell
				// (0,1) at (-40,20), cell (1,1) at (0,40).
				a.transform.localPosition = new Vector3 ((x - y) * geSize.x / 2f, (x + y) * geSize.y / 2f, 0f);
				a.SetActive (true);
				map [x, y] = a.GetComponent<GGMes> ();
				// Subtracting '0' from the character turns the digit into its cell kind.
				a.SendMessage ("GetMes", new int[]{rows [y] [x] - '0', x, y});
			}
		}
	}

	/// <summary>
	/// 占格全部在地图内、种类在 kinds 中、且没有别的建筑时可建
	/// </summary>
	public void ChageCanBuild (int x, int y, List<int> kinds, Vector2 size)
	{
		canBuild = true;
		// A size of 0 or less still covers one cell because of Max(1, ...).
		for (int i = x; i < x + Mathf.Max (1, (int)size.x); i++) {
			for (int j = y; j < y + Mathf.Max (1, (int)size.y); j++) {
				// The bounds tests come first, so the array is never indexed outside the map.
				if (i < 0 || j < 0 || i >= MapVec.GetLength (0) || j >= MapVec.GetLength (1) || !kinds.Contains (MapVec [i, j]._Type) || MapVec [i, j].hadbuild) {
					canBuild = false;
					return;
				}
			}
		}
	}

	/// <summary>
	/// 建筑跟着手指一格一格走：放到离手指最近的格子上，再判定能否建造
	/// </summary>
	public void OnDragMove (List<int> kinds, Vector2 size, Transform tr)
	{
		Vector3 p = Camera.main.ScreenToWorldPoint (Input.mousePosition) - dic_point;
		GGMes g = null;
		float d = float.MaxValue;
		foreach (GGMes a in MapVec) {
			Vector3 v = a.transform.position - p;
			// Only x and y count toward the distance; depth is ignored.
			if (v.x * v.x + v.y * v.y < d) {
				d = v.x * v.x + v.y * v.y;
				g = a;
			}
		}
		tr.localPosition = g.transform.localPosition;
		// saveVec changes only when the new spot can be built on, so it keeps the last valid cell
		// while the building passes over blocked ones.
		ChageCanBuild ((int)g.nowVec.x, (int)g.nowVec.y, kinds, size);
		if (canBuild)
			saveVec = g.nowVec;
	}

	public void SaveBuild (Vector2 size, Vector2 pos)
	{
		SetHad (size, pos, true);
	}

	public void DeletBuild (Vector2 size, Vector2 pos)
	{
		SetHad (size, pos, false);
	}

	void SetHad (Vector2 size, Vector2 pos, bool T)
	{
		for (int i = (int)pos.x; i < (int)pos.x + Mathf.Max (1, (int)size.x); i++) {
			for (int j = (int)pos.y; j < (int)pos.y + Mathf.Max (1, (int)size.y); j++) {
				// Cells outside the map are skipped silently.
				if (i >= 0 && j >= 0 && i < MapVec.GetLength (0) && j < MapVec.GetLength (1))
					MapVec [i, j].hadbuild = T;
			}
		}
	}
}
