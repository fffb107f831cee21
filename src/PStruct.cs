/*
 * Holds a block's id, type, and grid column and row, with both coordinates kept as strings.
 */
using UnityEngine;

public class PStruct {
	public string name;	//当前方块ID
	public int type;	//方块类型
	public string x;	//当前方块X
	public string y;	//当前方块Y
	public PStruct(string x ,string y){
		this.x = x;
		this.y = y;
	}
	public PStruct(string name, int type, string x,string y){
		this.name = name;
		this.type = type;
		this.x = x;
		this.y = y;
	}
}
