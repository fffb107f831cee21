/*
 * Handles a click on one row of a paged list: it finds the row in GlobalClass.StoneClass data,
 * clears the shared button list, and asks for a panel change chosen by int_type and the row's
 * column 4.
 */
using UnityEngine;

public class Arena_ChallengeController_Phone : MonoBehaviour {

	public int int_type;
	public int int_index;


    public string sssss;
    public int iiii;
	
	void OnClick () {

		// Pages hold 8 rows, so page 2, row 3 gives list index 19.
		GlobalClass.StoneClass.int_listindex = GlobalClass.StoneClass.int_currentPage * 8 + int_index;
		GlobalClass.StoneClass.str_loginID = GlobalClass.StoneClass.str_listData[GlobalClass.StoneClass.int_listindex][0];
        // Every button in StoneController_Phone.ButtonList is destroyed and the list emptied
        // before the panel is chosen.
        for (int i = 0; i < StoneController_Phone.ButtonList.Count; i++)
        {
            Destroy(StoneController_Phone.ButtonList[i]);
        }
        StoneController_Phone.ButtonList.Clear();
        iiii = GlobalClass.StoneClass.int_listindex;
        sssss=GlobalClass.StoneClass.str_listData[GlobalClass.StoneClass.int_listindex][4];
		print ("type:" + int_type + " index:" + int_index + " int_listindex:" + GlobalClass.StoneClass.int_listindex + "__listData" + GlobalClass.StoneClass.str_listData [GlobalClass.StoneClass.int_listindex][4]);
		
		if(int_type == 1)
		{
            debug.Log("ggg:"+GlobalClass.StoneClass.str_listData[GlobalClass.StoneClass.int_listindex][4]);
			// Column 4 "1" picks panel 3 and "0" picks panel 4; any other value leaves the panel
			// unchanged and requests no change.
			if(GlobalClass.StoneClass.str_listData[GlobalClass.StoneClass.int_listindex][4] == "1")
			{
				GlobalClass.StoneClass.int_panelID = 3;
				GlobalClass.StoneClass.ischangePanel = true;
			}
			else if(GlobalClass.StoneClass.str_listData[GlobalClass.StoneClass.int_listindex][4] == "0")
			{
				GlobalClass.StoneClass.int_panelID = 4;
				GlobalClass.StoneClass.ischangePanel = true;
			}
		}
		else if(int_type == 2)
		{
			GlobalClass.StoneClass.int_panelID = 6;
			GlobalClass.StoneClass.ischangePanel = true;
		}
	}
}
