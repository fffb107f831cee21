/*
 * Builds a jewel board from server strings and drives what follows it: drops, explosions,
 * per-group summaries, score labels and the end-of-round scatter. CreateAndShow parses the initial
 * grid and the refill pieces, spawns one prefab per cell above the board, collects them in
 * pieceList and staggers their fall. ShowGroupExplosion and ShowDiggerExplosion later remove
 * entries from that list and tell the pieces above a gap to drop. Cell lookups pass their
 * coordinates to List.Find predicates through shared gameClass fields. Layout depends on int_level
 * and on int_grid, which ShowLevel sets, and piece coordinates are strings compared as strings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static UIElement_Phone;
using System;
using LitJson;
using System.Net.Sockets;
using static GlobalClass;

public partial class GamePanelController_Phone : MonoBehaviour {

    #region ——————关于宝石的创建——————

    /// <summary>
    /// 创建宝石。initStr——初始宝石的数据、supplimentStr——补充宝石的数据。
    /// </summary>
    /// <param name="initStr"></param>
    /// <param name="supplimentStr"></param>
    void CreateAndShow(string initStr, string supplimentStr)
    {
        // Starts the drop sound. The Invoke at the end of this method schedules FallSoundStop
        // after the total drop time t has built up.
        MusicSwitch.playAudio(MusicInfo.Go_Radio_Down);

        // A fresh list is made on each call. Every piece spawned below is added to it, and the
        // explosion and lookup methods search only this list, so objects from an earlier board can
        // no longer be reached through it.
        pieceList = new List<GameObject> { };
        #region 初始化宝石
        // Cells come back in row-major order with row 0 first, and row 0 is the lowest on screen.
        // So the first int_grid entries of pieceList are the bottom row, and the random picking in
        // the column-drop section relies on that order.
        List<PStruct> initPieceList = GetInitPieces(initStr);
        string str = "init:";

        foreach (PStruct p in initPieceList)
        {
            // Spawn X uses the board's column spacing: at level 0 or 1, column 2 starts at -0.3 +
            // 2 * 0.7 = 1.1, and any other level shifts the grid left to start at -1.0. Y is fixed
            // at 5, so every piece starts above the board.
            int xPos = int.Parse(p.x);
            Vector3 position;
            if (GameClass.int_level == 0)
            {
                position = new Vector3(-0.3F + xPos * 0.7F, 5F, -0.2F);
            }
            else if (GameClass.int_level == 1)
            {
                position = new Vector3(-0.3F + xPos * 0.7F, 5F, -0.2F);
            }
            else
            {
                position = new Vector3(-1.0F + xPos * 0.7F, 5F, -0.2F);
            }
            // Each type code picks a prefab, and the clone is named after its cell, e.g. "x2y1".
            // The lookup right after the switch finds the clone again by that name, so names must
            // be unique in the scene. A code outside the cases creates nothing; Find then returns
            // null unless another object has that name, and the GetComponent call below throws.
            switch (p.type)
            {
                case 1: // 白宝石
                    (Instantiate(gameClass.Go_jewel1_White, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 2: // 绿宝石
                    (Instantiate(gameClass.Go_jewel1_Green, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 3: // 黑宝石
                    (Instantiate(gameClass.Go_jewel1_Black, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 4: // 玛瑙
                    (Instantiate(gameClass.Go_jewel1_Agate, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 5: // 琥珀
                    (Instantiate(gameClass.Go_jewel1_Amber, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 11:// 翡翠
                    (Instantiate(gameClass.Go_jewel2_emerald, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 12:// 猫眼石
                    (Instantiate(gameClass.Go_jewel2_CatEye, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 13:// 紫晶
                    (Instantiate(gameClass.Go_jewel2_Amethyst, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 14:// 玉
                    (Instantiate(gameClass.Go_jewel2_Jade, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 15:// 珍珠
                    (Instantiate(gameClass.Go_jewel2_Pearl, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 21://红宝石
                    (Instantiate(gameClass.Go_jewel3_Ruby, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 22://祖母绿
                    (Instantiate(gameClass.Go_jewel3_Green, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 23://黄宝石
                    (Instantiate(gameClass.Go_jewel3_Topaz, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 24://蓝宝石
                    (Instantiate(gameClass.Go_jewel3_Sapphire, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 25://钻石
                    (Instantiate(gameClass.Go_jewel3_Diamond, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                // Type 30 is held as a single shared object on gameClass under the fixed name
                // "digger" rather than its cell name. It is set up and listed inside the case
                // because the name lookup after the switch is skipped for it.
                case 30://挖土机
                    gameClass.Go_digger_obj = Instantiate(gameClass.Go_digger, position, gameClass.Go_digger.transform.rotation) as GameObject;
                    gameClass.Go_digger_obj.name = "digger";
                    Piece digger = gameClass.Go_digger_obj.GetComponent<Piece>();
                    digger.targetX = p.x;
                    digger.targetY = p.y;
                    digger.currentY = 10 + "";
                    pieceList.Add(gameClass.Go_digger_obj);
                    break;
            }
            GameObject go = GameObject.Find(p.name);
            if (p.type != 30)
            {
                Piece piece = go.GetComponent<Piece>();
                piece.targetX = p.x;
                piece.targetY = p.y;
                // Initial pieces start with currentY "10", while targetY holds their cell row. The
                // explosion methods compare currentY, not targetY, when they decide which pieces
                // sit above a gap.
                piece.currentY = 10 + "";
                piece.type = p.type;
                piece.isSuppliment = false;
                pieceList.Add(go);
                str += p.x + ":" + p.y + ":" + p.type + ";";
            }
        }
        #endregion
        #region 初始化补充宝石
        // Refill pieces are appended after the initial ones. When the initial string holds exactly
        // int_grid * int_grid cells, refill pieces sit past the last index the random pick in the
        // column-drop section can reach.
        List<PStruct> supplimentList = GetSuppliment(supplimentStr);
        foreach (PStruct p in supplimentList)
        {
            int xPos = int.Parse(p.x);
            Vector3 position;
            if (GameClass.int_level == 0)
            {
                position = new Vector3(-0.3F + xPos * 0.7F, 5F, -0.2F);
            }
            else if (GameClass.int_level == 1)
            {
                position = new Vector3(-0.3F + xPos * 0.7F, 5F, -0.2F);
            }
            else
            {
                position = new Vector3(-1.0F + xPos * 0.7F, 5F, -0.2F);
            }
            switch (p.type)
            {
                case 1: // 白宝石
                    (Instantiate(gameClass.Go_jewel1_White, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 2: // 绿宝石
                    (Instantiate(gameClass.Go_jewel1_Green, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 3: // 黑宝石
                    (Instantiate(gameClass.Go_jewel1_Black, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 4: // 玛瑙
                    (Instantiate(gameClass.Go_jewel1_Agate, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 5: // 琥珀
                    (Instantiate(gameClass.Go_jewel1_Amber, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 11:// 翡翠
                    (Instantiate(gameClass.Go_jewel2_emerald, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 12:// 猫眼石
                    (Instantiate(gameClass.Go_jewel2_CatEye, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 13:// 紫晶
                    (Instantiate(gameClass.Go_jewel2_Amethyst, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 14:// 玉
                    (Instantiate(gameClass.Go_jewel2_Jade, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 15:// 珍珠
                    (Instantiate(gameClass.Go_jewel2_Pearl, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 21://红宝石
                    (Instantiate(gameClass.Go_jewel3_Ruby, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 22://祖母绿
                    (Instantiate(gameClass.Go_jewel3_Green, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 23://黄宝石
                    (Instantiate(gameClass.Go_jewel3_Topaz, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 24://蓝宝石
                    (Instantiate(gameClass.Go_jewel3_Sapphire, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
                case 25://钻石
                    (Instantiate(gameClass.Go_jewel3_Diamond, position, gameObject.transform.rotation) as GameObject).name = p.name;
                    break;
            }
            GameObject go = GameObject.Find(p.name);
            Piece piece = go.GetComponent<Piece>();
            piece.targetX = p.x;
            piece.targetY = p.y;
            // Unlike initial pieces, refill pieces start with currentY equal to their target row,
            // e.g. "4" at level 0, and they are flagged as refill pieces.
            piece.currentY = p.y;
            piece.type = p.type;
            piece.isSuppliment = true;
            pieceList.Add(go);
        }
        foreach (GameObject go in pieceList)
        {
            go.renderer.enabled = false;//初始化阶段，先不显示宝石，等初始化全部完成后再显示
        }
        #endregion
        #region 同列宝石的下落
        int n = 0;//当前已显示的宝石数量
        float t = 0F;//全体宝石下落所用时间
        bool isChosenPiece;
        int index;//被选中下落的宝石序号
        for (int i = 0; i < GameClass.int_grid * GameClass.int_grid; i++)//在一轮中，让每个宝石都下落一次
        {
            isChosenPiece = false;
            while (!isChosenPiece)
            {
                // Example with int_grid 4: until 12 pieces have dropped, the first n + 4 list
                // entries are candidates; from n = 12 on, all 16 are. A pick that fails the checks
                // below is simply drawn again.
                if (n < GameClass.int_grid * (GameClass.int_grid - 1))
                {
                    index = UnityEngine.Random.Range(0, n + GameClass.int_grid);//如果显示的宝石数量小于（GameClass.int_grid-1）*GameClass.int_grid，则随机选择范围在0到（n+GameClass.int_grid）之间的宝石的下落序号（包含0，不包含n+GameClass.int_grid）
                }
                else                                    //否则随机选择范围在0到（GameClass.int_grid的平方）之间的宝石的下落序号（包含0，不包含GameClass.int_grid的平方）
                {
                    index = UnityEngine.Random.Range(0, GameClass.int_grid * GameClass.int_grid);
                }

                // Example: for a piece with targetY "2", the loop looks up rows 0 and 1 of the
                // same column by target position and rejects the pick if either still has initFall
                // false. Bottom-row pieces run the loop zero times, so they are always eligible.
                Piece p1 = pieceList[index].GetComponent<Piece>();
                bool flag = true;
                for (int j = 0; j < int.Parse(p1.targetY); j++)//如果同列中位于当前宝石下方的宝石尚未执行“下落”方法，则“当前宝石”不能执行“下落”
                {
                    GameObject go = GetPieceByTargetXY(p1.targetX, j + "");
                    Piece p2 = go.GetComponent<Piece>();
                    if (p2.initFall == false)
                    {
                        flag = false;
                        break;
                    }
                }
                // A piece that has already dropped is rejected too, so the while loop keeps
                // drawing until it finds a piece not yet dropped whose column below it is clear.
                // Each success adds FallTime1 to t, so the drops run one after another instead of
                // all at once.
                if ((p1.initFall == false) && (flag == true))
                {
                    p1.SendMessage("BeginToFall", t);//执行宝石的纵列下落效果，并传递给宝石等待的时间t
                    p1.initFall = true;//记录宝石纵列下落结束：即宝石纵列下落出现后，选择下一个宝石进行纵列下落
                    n++;//已显示的宝石数量+1
                    t += PieceSpeed.Speed.FallTime1;//设置下一个宝石的下落时等待的时间
                    isChosenPiece = true;
                }
            }
        }

        #endregion
        #region 同行宝石的下落
        // Only the row at y = int_grid, the lowest refill row, is dropped here. Columns go 0.1
        // seconds apart, starting from the delay the column drops reached, and a coin flip picks
        // left-to-right or right-to-left. With int_grid 4 these are x0y4 to x3y4, so the refill
        // string must give every column at least one piece or the lookup returns null.
        float t_lineFall = UnityEngine.Random.value;
        if (t_lineFall < 0.5F)
        {
            for (int i = 0; i < GameClass.int_grid; i++)
            {
                GameObject go = GetPieceByTargetXY(i + "", GameClass.int_grid + "");
                go.SendMessage("BeginToFall", t);
                t += 0.1F;
            }
        }
        else
        {
            for (int i = GameClass.int_grid - 1; i >= 0; i--)
            {
                GameObject go = GetPieceByTargetXY(i + "", GameClass.int_grid + "");
                go.SendMessage("BeginToFall", t);
                t += 0.1F;
            }
        }
        #endregion
        Invoke("FallSoundStop", t);                              //宝石下落结束后，停止播放下落音效
    }

    /// <summary>
    /// 将宝石元素坐标、颜色存储到数据类型中
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    List<PStruct> GetInitPieces(string str)
    {
        // Rows are split on ';' and cells on ','. The row index becomes y and the cell index
        // becomes x. Example: "1,2;3,30" gives x0y0 type 1, x1y0 type 2, x0y1 type 3 and x1y1 type
        // 30. Empty entries are dropped, so "1,,2" yields two cells, not a gap. A non-numeric cell
        // makes int.Parse throw.
        List<PStruct> pList = new List<PStruct> { };
        string[] rowStr = str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);//用分号区分行（max=GameClass.int_grid行）
        for (int i = 0; i < rowStr.Length; i++)
        {
            string[] cellStr = rowStr[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);//用逗号区分列（max=GameClass.int_grid列）
            for (int j = 0; j < cellStr.Length; j++)
            {
                string pieceName = "x" + j + "y" + i;
                PStruct p = new PStruct(pieceName, int.Parse(cellStr[j]), j + "", i + "");
                pList.Add(p);
            }
        }
        return pList;
    }

    /// <summary>
    /// 将宝石元素坐标、颜色存储到数据类型中
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    List<PStruct> GetSuppliment(string str)
    {
        // Here each ';' part is a column, and its index is x. The cell index j is stacked upward
        // from a base row of 4, 5 or 6 by level, which equals the int_grid that ShowLevel sets, so
        // refill pieces sit directly above the visible grid. Example at level 0: "1,2;3" gives
        // x0y4 type 1, x0y5 type 2 and x1y4 type 3.
        List<PStruct> pList = new List<PStruct> { };
        string[] columnStr = str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);//用分号区分行（max=GameClass.int_grid行）
        for (int i = 0; i < columnStr.Length; i++)
        {
            string[] cellStr = columnStr[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);//用逗号区分列（max=GameClass.int_grid列）
            for (int j = 0; j < cellStr.Length; j++)
            {
                int y;
                if (GlobalClass.GameClass.int_level == 0)
                {
                    y = j + 4;
                }
                else if (GlobalClass.GameClass.int_level == 1)
                {
                    y = j + 5;
                }
                else
                {
                    y = j + 6;
                }
                string pieceName = "x" + i + "y" + y;
                PStruct p = new PStruct(pieceName, int.Parse(cellStr[j]), i + "", y + "");
                pList.Add(p);
            }
        }
        return pList;
    }
    #endregion

    #region ——————爆炸接口——————

    /// <summary>
    /// 遍历本轮本组获奖宝石的坐标，找到对应的宝石gameobject并删除，在该位置创建爆炸动画，
    /// 再通知同列中位于其上方的宝石更新目标Y坐标
    /// </summary>
    void ShowGroupExplosion()
    {
        // Each cell of the current group is found by targetX plus currentY, the row the piece
        // occupies now. The piece is removed from pieceList and destroyed, and an explosion object
        // is placed at its board position. At level 0, cell (1,2) maps to (-0.3 + 0.7, -2.2 + 1.4)
        // = (0.4, -0.8).
        for (int i = 0; i < gameClass.turnDesData[gameClass.int_currentTurn][gameClass.int_currentGroup].Length; i++)//遍历本组本轮获奖宝石的x、y属性
        {
            PStruct p = gameClass.turnDesData[gameClass.int_currentTurn][gameClass.int_currentGroup][i];
            GameObject go = GetPieceByCurrentXY(p.x, p.y);
            pieceList.Remove(go);                                     //删除当前列表中的该宝石gameobject
            Destroy(go);                                              //删除该宝石gameobject
            Vector3 position;
            int x = int.Parse(p.x);
            int y = int.Parse(p.y);
            if (GlobalClass.GameClass.int_level == 0)
            {
                position = new Vector3(-0.3F + x * 0.7F, -2.2F + y * 0.7F, -0.2F);
            }
            else if (GlobalClass.GameClass.int_level == 1)
            {
                position = new Vector3(-0.3F + x * 0.7F, -2.2F + y * 0.7F, -0.2F);
            }
            else
            {
                position = new Vector3(-1F + x * 0.7F, -2.2F + y * 0.7F, -0.2F);
            }
            // Explosion objects are collected in aniList instead of being destroyed in this
            // method.
            GameObject addAni = (GameObject)Instantiate(gameClass.Go_ani_obj, position, UnityEngine.Quaternion.identity);
            aniList.Add(addAni);
            NGUITools.PlaySound(GlobalClass.MusicInfo.Go_Radio_Bomb);
        }
        // This pass runs only after every cell of the group has been removed, so removed pieces
        // receive no message. Each remaining piece above a removed cell in the same column gets
        // UpdateTargetY once per such cell. If rows 1 and 2 are cleared in column 0, a piece at
        // row 3 gets two messages and a piece at row 0 gets none.
        for (int i = 0; i < gameClass.turnDesData[gameClass.int_currentTurn][gameClass.int_currentGroup].Length; i++)//对“与当前组宝石的列号相同”、“currentY大于当前组宝石Y坐标”的宝石，需要SendMessage(“UpdateTargetY”)
        {
            PStruct p = gameClass.turnDesData[gameClass.int_currentTurn][gameClass.int_currentGroup][i];
            if (pieceList != null)
            {
                foreach (GameObject go in pieceList)
                {
                    Piece piece = go.GetComponent<Piece>();
                    if (p.x == piece.targetX && int.Parse(p.y) < int.Parse(piece.currentY))
                    {
                        go.SendMessage("UpdateTargetY");
                    }
                }
            }
        }
    }
    #endregion

    #region ——————单组获得宝石时爆炸和数值显示——————

    /// <summary>
    /// 屏幕上击中挖土机的爆炸效果
    /// </summary>
    void ShowDiggerExplosion()
    {
        // Pieces above the digger in its column are told to drop before the digger leaves the
        // list. The test uses the digger's targetY against each piece's currentY.
        Piece digger = gameClass.Go_digger_obj.GetComponent<Piece>();
        foreach (GameObject go in pieceList)
        {
            Piece piece = go.GetComponent<Piece>();
            if (digger.targetX == piece.targetX && int.Parse(digger.targetY) < int.Parse(piece.currentY))//遍历宝石gameobject，如果与挖土机的X一样，并且currentY大于挖土机的targetY，执行宝石的“上方数值变化”
            {
                go.SendMessage("UpdateTargetY");
            }
        }

        // The shared digger reference is cleared here. The coordinates used below come from the
        // local Piece reference taken at the start.
        pieceList.Remove(gameClass.Go_digger_obj);                               //删除当前列表中的该宝石gameobject
        Destroy(gameClass.Go_digger_obj);                                        //删除该宝石gameobject
        gameClass.Go_digger_obj.SetActive(false);
        gameClass.Go_digger_obj = null;
        // The position starts at the origin, so an int_level other than 0, 1 or 2 leaves this
        // explosion at Vector3.zero.
        Vector3 position = Vector3.zero;
        int x = int.Parse(digger.targetX);
        int y = int.Parse(digger.targetY);
        if (GlobalClass.GameClass.int_level == 0)
        {
            position = new Vector3(-0.3F + x * 0.7F, -2.2F + y * 0.7F, -0.2F);
        }
        else if (GlobalClass.GameClass.int_level == 1)
        {
            position = new Vector3(-0.3F + x * 0.7F, -2.2F + y * 0.7F, -0.2F);
        }
        else if (GlobalClass.GameClass.int_level == 2)
        {
            position = new Vector3(-1F + x * 0.7F, -2.2F + y * 0.7F, -0.2F);
        }
        GameObject addAni = (GameObject)Instantiate(gameClass.Go_ani_obj, position, UnityEngine.Quaternion.identity);
        addAni.name = "digger_ani";
        NGUITools.PlaySound(GlobalClass.MusicInfo.Go_Radio_Bomb);
        aniList.Add(addAni);
        // DeleteAnimation is scheduled after PieceSpeed.Speed.DeleteAnimation seconds.
        Invoke("DeleteAnimation", PieceSpeed.Speed.DeleteAnimation);             //销毁被挖土机击中的宝石的删除动画
    }
    #endregion

    #region ——————小结算画面——————

    /// <summary>
	/// 显示组奖励的统计数据
	/// </summary>
	void ShowGroupBallance()
    {
        // All three values are read from the entry of str_groupBallanceData at index
        // int_groupInRound.
        GameUI.Label_groupAmount.text = GetGroupPieceAmount() + "";//显示本组宝石数量
        GameUI.Label_groupScore.text = GetGroupTotalScore() + "";//显示本组结算得分
        // Type codes map onto 15 sprite names by tier: 1-5 keep their number, 11-15 become 6-10
        // and 21-25 become 11-15, so type 22 shows sprite "12". Any other code leaves the previous
        // sprite in place.
        switch (GetGroupType())
        {
            case 1:
                GameUI.Sprite_jewel.spriteName = "1";
                break;
            case 2:
                GameUI.Sprite_jewel.spriteName = "2";
                break;
            case 3:
                GameUI.Sprite_jewel.spriteName = "3";
                break;
            case 4:
                GameUI.Sprite_jewel.spriteName = "4";
                break;
            case 5:
                GameUI.Sprite_jewel.spriteName = "5";
                break;
            case 11:
                GameUI.Sprite_jewel.spriteName = "6";
                break;
            case 12:
                GameUI.Sprite_jewel.spriteName = "7";
                break;
            case 13:
                GameUI.Sprite_jewel.spriteName = "8";
                break;
            case 14:
                GameUI.Sprite_jewel.spriteName = "9";
                break;
            case 15:
                GameUI.Sprite_jewel.spriteName = "10";
                break;
            case 21:
                GameUI.Sprite_jewel.spriteName = "11";
                break;
            case 22:
                GameUI.Sprite_jewel.spriteName = "12";
                break;
            case 23:
                GameUI.Sprite_jewel.spriteName = "13";
                break;
            case 24:
                GameUI.Sprite_jewel.spriteName = "14";
                break;
            case 25:
                GameUI.Sprite_jewel.spriteName = "15";
                break;
        }

        // A copy of the summary template is parented to the info panel, scaled to 0.9, given a
        // slow upward velocity of 0.8 and placed at (-12, -110). It is tracked in
        // groupBallanceList so OnPayPress can push it faster later. isjudgeStop is raised once the
        // copy is shown.
        GameObject groupBallanceObj = (GameObject)Instantiate(GameUI.Go_groupBallance, GameUI.Go_groupBallance.transform.position, GameUI.Go_groupBallance.transform.rotation);
        groupBallanceObj.transform.parent = GameUI.Go_InfoPanel.transform;
        groupBallanceObj.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        groupBallanceObj.rigidbody.velocity = new Vector3(0, 0.8f, 0);
        groupBallanceObj.transform.localPosition = new Vector3(-12, -110, 0);
        groupBallanceList.Add(groupBallanceObj);
        gameClass.isjudgeStop = true;
    }
    #endregion

    #region ——————XY获得pieceList的gameobject——————

    /// <summary>
    /// 根据当前XY比较，寻找PieceList中的Gameobject
    /// </summary>
    /// <param name="PosX"></param>
    /// <param name="PosY"></param>
    /// <returns></returns>
    GameObject GetPieceByCurrentXY(string PosX, string PosY)
    {
        // List.Find takes a one-argument predicate, so the wanted coordinates reach
        // FindCurrentXYSame through the shared gameClass fields. Both lookup methods overwrite the
        // same two fields. The result is the first match, or null when no piece is there.
        gameClass.str_compareX = PosX;
        gameClass.str_compareY = PosY;
        return pieceList.Find(FindCurrentXYSame);//根据pieceList中每个成员（gameObject）的“targetX”和"currentY”与给定的X、Y进行比较，返回结果相同的gameobject
    }

    /// <summary>
    /// 寻找相同XY的方法
    /// </summary>
    /// <param name="g"></param>
    /// <returns></returns>
    public bool FindCurrentXYSame(GameObject g)
    {
        // Matches on targetX and currentY, i.e. the column the piece belongs to and the row it is
        // in now. Both are string comparisons, so "3" and "03" do not match.
        Piece p = g.GetComponent<Piece>();
        if (p.targetX == gameClass.str_compareX && p.currentY == gameClass.str_compareY)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 根据目标XY比较，寻找PieceList中的Gameobject。
    /// </summary>
    /// <param name="PosX"></param>
    /// <param name="PosY"></param>
    /// <returns></returns>
    GameObject GetPieceByTargetXY(string PosX, string PosY)
    {
        // Works like GetPieceByCurrentXY but compares targetY, the row a piece is heading to.
        // CreateAndShow uses it while initial pieces still have currentY "10".
        gameClass.str_compareX = PosX;
        gameClass.str_compareY = PosY;
        return pieceList.Find(FindTargetXYSame);//根据pieceList中每个成员（gameObject）的“targetX”和"targetY”与给定的X、Y进行比较，返回结果相同的gameobject
    }

    /// <summary>
    /// 寻找相同XY的方法
    /// </summary>
    /// <param name="g"></param>
    /// <returns></returns>
    public bool FindTargetXYSame(GameObject g)
    {
        // Reads the coordinates that GetPieceByTargetXY stored just before.
        Piece p = g.GetComponent<Piece>();
        if (p.targetX == gameClass.str_compareX && p.targetY == gameClass.str_compareY)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region ——————处理协议数据的方法——————

    /// <summary>
    /// 将协议中的消除数据转化为指定格式（轮数、组数、宝石坐标）的数据
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    PStruct[][][] GetTurnDesData(string str)
    {
        // Returns null for an empty string or the literal "null$". Callers that index the result
        // must check for null first.
        if (str == "null$" || str == string.Empty)
        {
            return null;
        }
        // The nesting is '$' between turns, '#' between groups, ';' between pieces and ',' inside
        // a piece. Example: "0,1;0,2#3,3$1,0" gives 2 turns: turn 0 has groups [0,1 and 0,2] and
        // [3,3], and turn 1 has [1,0]. int_turnsThisRound is set to the turn count as a side
        // effect.
        string[] turnStr = str.Split(new char[] { '$' }, StringSplitOptions.RemoveEmptyEntries);//用$区分轮数
        gameClass.int_turnsThisRound = turnStr.Length;

        PStruct[][][] turnData = new PStruct[turnStr.Length][][];

        for (int i = 0; i < turnStr.Length; i++)//对于每一轮
        {
            string[] groupStr = turnStr[i].Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);//用井号区分组

            PStruct[][] groupData = new PStruct[groupStr.Length][];

            for (int j = 0; j < groupStr.Length; j++)//对于每一组
            {
                string[] pieceStr = groupStr[j].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);//用分号区分宝石

                PStruct[] pieceData = new PStruct[pieceStr.Length];

                for (int k = 0; k < pieceStr.Length; k++)//对于每一个宝石
                {
                    string[] xyStr = pieceStr[k].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);//用逗号区分宝石单元格的坐标

                    // The two fields are passed in reverse order: for "0,1" the constructor
                    // receives "1" first and "0" second. A piece with fewer than two comma fields
                    // throws IndexOutOfRangeException.
                    pieceData[k] = new PStruct(xyStr[1], xyStr[0]);
                }

                groupData[j] = pieceData;
            }

            turnData[i] = groupData;
        }

        return turnData;
    }
    #endregion

    #region ——————宝石数计算，并赋值给UI——————

    /// <summary>
    /// 本组获奖宝石种类
    /// </summary>
    /// <returns></returns>
    int GetGroupType()
    {
        // Each ';' entry of str_groupBallanceData is one group, with fields separated by ','.
        // Field 0 is the type, so "22,5,0,300" at int_groupInRound 0 gives 22. An index past the
        // last group throws.
        int groupType = 21;
        string[] groupStr = GlobalClass.GameClass.str_groupBallanceData.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        string[] fieldStr = groupStr[gameClass.int_groupInRound].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        groupType = int.Parse(fieldStr[0]);
        return groupType;
    }

    /// <summary>
    /// 本组获奖宝石数量
    /// </summary>
    /// <returns></returns>
    int GetGroupPieceAmount()
    {
        // Reads field 1 of the same entry; "22,5,0,300" gives 5.
        int groupPieceAmount = 11;
        string[] groupStr = GlobalClass.GameClass.str_groupBallanceData.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        string[] fieldStr = groupStr[gameClass.int_groupInRound].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        groupPieceAmount = int.Parse(fieldStr[1]);
        return groupPieceAmount;
    }

    /// <summary>
    /// 本组获奖的最总分数
    /// </summary>
    /// <returns></returns>
    int GetGroupTotalScore()
    {
        // Reads field 3, not field 2; "22,5,0,300" gives 300. Empty fields are removed by the
        // split, so a blank field would shift this index.
        int groupTotalMoney = 250;
        string[] groupStr = GlobalClass.GameClass.str_groupBallanceData.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        string[] fieldStr = groupStr[gameClass.int_groupInRound].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        groupTotalMoney = int.Parse(fieldStr[3]);
        return groupTotalMoney;
    }
    #endregion

    #region ——————赋值不变量给UI——————

    /// <summary>
    /// 显示关卡
    /// </summary>
    void ShowLevel()
    {
        // Sets int_grid to 4, 5 or 6 for levels 0, 1 and 2. CreateAndShow's drop loops and
        // GetSuppliment's base row rely on this value, so this must run before the board is built.
        // Any other level leaves the sprites, the flags and int_grid unchanged.
        switch (GlobalClass.GameClass.int_level)
        {
            case 0:
                GameUI.Bg_Gauanqia.spriteName = "Sprite_Level1";
                GameUI.Bg_GameLevel.spriteName = "Game_Level1";
                GlobalClass.GameClass.int_grid = 4;
                gameClass.isSendStartLevel1 = true;
                break;
            case 1:
                GameUI.Bg_Gauanqia.spriteName = "Sprite_Level2";
                GameUI.Bg_GameLevel.spriteName = "Game_Level2";
                GlobalClass.GameClass.int_grid = 5;
                gameClass.isSendStartLevel2 = true;
                break;
            case 2:
                GameUI.Bg_Gauanqia.spriteName = "Sprite_Level3";
                GameUI.Bg_GameLevel.spriteName = "Game_Level3";
                GlobalClass.GameClass.int_grid = 6;
                gameClass.isSendStartLevel3 = true;
                break;
        }
    }

    /// <summary>
    /// 显示砖墙的进度条
    /// </summary>
    void ShowBrick()
    {
        // Each bar is filled to count / 15, so a count of 6 shows 0.4 and 15 fills the bar. A
        // negative entry skips that bar and leaves its previous value.
        if (GlobalClass.GameClass.f_brickArray[0] >= 0)
        {
            GameUI.Pro_WallRight.value = GlobalClass.GameClass.f_brickArray[0] / 15f;//获得砖墙的宝石数量，并根据阈值显示进度条
        }
        if (GlobalClass.GameClass.f_brickArray[1] >= 0)
        {
            GameUI.Pro_WallLeft.value = GlobalClass.GameClass.f_brickArray[1] / 15f;//获得砖墙的宝石数量，并根据阈值显示进度条
        }
        if (GlobalClass.GameClass.f_brickArray[2] >= 0)
        {
            GameUI.Pro_WallButton.value = GlobalClass.GameClass.f_brickArray[2] / 15f;//获得砖墙的宝石数量，并根据阈值显示进度条
        }
    }

    #endregion

    #region ——————赋值可变量UI——————

    /// <summary>
    /// 显示上次的得分「Lable_SlotScore、Lable_TotalScore、Lable_TodayScore」
    /// </summary>
    void UpdateLastScore()
    {
        // Values are shown as the stored strings. The props panel instead shows the total minus
        // today's score, e.g. 1200 - 200 = 1000, so both strings must parse as integers.
        // UpdateCurrentScore later animates from the label text set here.
        GameUI.Label_SlotScore.text = UserInfo.str_Game_lastSlotScore;//显示得分（当前的数值）
        GameUI.Label_TotalScore.text = UserInfo.str_Game_lastTotalScore;
        PropsPanel.PropsUI.Label_Props_TotalScore.text = (int.Parse(UserInfo.str_Game_lastTotalScore) - int.Parse(UserInfo.str_Game_lastTodayScore)).ToString();
        GameUI.Label_TodayScore.text = UserInfo.str_Game_lastTodayScore;
        ClubDolePanel.ClubDoleUI.Lb_MyPoint.text = UserInfo.str_Game_lastTotalScore;
    }

    /// <summary>
    /// 更新当次得分，并以动画方式更新今日总分、累计总分
    /// </summary>
    void UpdateCurrentScore()
    {
        GameUI.Label_SlotScore.text = UserInfo.str_Game_currentSlotScore;//显示得分（当前的数值）
        //分10步进行动画，计算得分增加的单位分值
        if (int.Parse(UserInfo.str_Game_currentTodayScore) - int.Parse(GameUI.Label_TodayScore.text) > 10)
        {
            // Example: today going from 100 to 355 gives a step of 255 / 10 = 25 by integer
            // division. The total uses its own gap divided by ten, and both steps are stored on
            // gameClass for the coroutine.
            gameClass.int_AddTodayScore = (int.Parse(UserInfo.str_Game_currentTodayScore) - int.Parse(GameUI.Label_TodayScore.text)) / 10;
            gameClass.int_AddTotalScore = (int.Parse(UserInfo.str_Game_currentTotalScore) - int.Parse(GameUI.Label_TotalScore.text)) / 10;
        }
        else
        {
            gameClass.int_AddTodayScore = 1;
            gameClass.int_AddTotalScore = 1;
        }
        StartCoroutine("UpdateCurrentToday_TotalScore");
    }

    /// <summary>
    /// 接收更新今日总分、累计总分的协程
    /// </summary>
    /// <returns></returns>
    IEnumerator UpdateCurrentToday_TotalScore()
    {
        //分值增长或分值减少的动画
        if (GameUI.Label_TodayScore.text != UserInfo.str_Game_currentTodayScore)
        {
            // Each tick adds the step and clamps at the target, so the last tick lands exactly on
            // it: 100 with step 25 reaches 350 after ten ticks and 355 on the eleventh. Labels are
            // compared with the targets as strings.
            GameUI.Label_TodayScore.text = (int.Parse(GameUI.Label_TodayScore.text) + gameClass.int_AddTodayScore).ToString();
            if (int.Parse(GameUI.Label_TodayScore.text) > int.Parse(UserInfo.str_Game_currentTodayScore))
            {
                GameUI.Label_TodayScore.text = UserInfo.str_Game_currentTodayScore;
            }
        }
        if (GameUI.Label_TotalScore.text != UserInfo.str_Game_currentTotalScore)
        {
            GameUI.Label_TotalScore.text = (int.Parse(GameUI.Label_TotalScore.text) + gameClass.int_AddTotalScore).ToString();
            if (int.Parse(GameUI.Label_TotalScore.text) > int.Parse(UserInfo.str_Game_currentTotalScore))
            {
                GameUI.Label_TotalScore.text = UserInfo.str_Game_currentTotalScore;
            }
        }
        yield return new WaitForSeconds(0.05F);//更新分值的时间间隔
        // The coroutine restarts itself by name every 0.05 seconds until both labels equal their
        // targets, so a single call animates the whole change.
        if (GameUI.Label_TodayScore.text != UserInfo.str_Game_currentTodayScore || GameUI.Label_TotalScore.text != UserInfo.str_Game_currentTotalScore)
        {
            StartCoroutine("UpdateCurrentToday_TotalScore");
        }
    }

    /// <summary>
    /// 延时结束游戏场景，进入下一场景
    /// </summary>
    /// <returns></returns>
    IEnumerator EnterSearch()
    {
        // After the 2-second pause, the lists are cleared and CancelInvoke drops every pending
        // Invoke on this component, such as FallSoundStop, OnSplitEnd or DeleteAnimation, before
        // the next scene loads.
        yield return new WaitForSeconds(2F);
        ClearList();
        CancelInvoke();
        PluginsSDK.FinishLevel("Game_Phone");
        Application.LoadLevel("4_LZTB");
    }

    public void UpdatePropsAmount()
    {
        // Index 0 feeds both loudspeaker labels and index 1 both lucky labels. With fewer than two
        // entries the labels keep their values, but isshowPropsBtn still runs.
        if (GlobalClass.GameClass.str_PropsAmount.Length > 1)
        {
            PropsPanel.PropsUI.Label_LoudSpeakerAmount.text = GlobalClass.GameClass.str_PropsAmount[0];
            GameUI.Label_LoudSpeakerAmount.text = GlobalClass.GameClass.str_PropsAmount[0];
            PropsPanel.PropsUI.Label_LuckyAmount.text = GlobalClass.GameClass.str_PropsAmount[1];
            GameUI.Label_LuckyAmount.text = GlobalClass.GameClass.str_PropsAmount[1];
        }
        isshowPropsBtn();
    }

    public void ShowPayError(string str)
    {
        // The message is shown without the confirm button, so the panel is hidden by CloseTips.
        // Stopping any running CloseTips first keeps only one timer pending.
        TipsUI.TipsPanel.SetActive(true);
        TipsUI.Btn_TipsSure.SetActive(false);
        TipsUI.Label_Tips.text = str;
        StopCoroutine("CloseTips");
        StartCoroutine("CloseTips");
    }

    IEnumerator CloseTips()
    {
        // The tips panel hides 3s after the last tip shown.
        yield return new WaitForSeconds(3F);
        TipsUI.TipsPanel.SetActive(false);
    }
    #endregion

    #region ——————发送数据接口——————
    
	private void OnPayPress()
    {
        gameClass.isMakeSure = true;
        // The previous round's board is scattered if one exists. Summary panels still on screen
        // are pushed up at 1.2 instead of their initial 0.8.
        if (pieceList != null && pieceList.Count != 0)
        {
            ShowSpit();
		}
        if (groupBallanceList != null)
		{
			foreach (GameObject go in groupBallanceList) 
			{
				go.rigidbody.velocity = new Vector3(0,1.2f,0);
			}
		}
        GameUI.Label_WinningScore.gameObject.SetActive(false);
        // Resetting these counters makes the next explosions start from turnDesData[0][0] and the
        // next group summary read the first entry of str_groupBallanceData.
        gameClass.int_currentGroup = 0;
        gameClass.int_currentTurn = 0;
        gameClass.int_groupInRound = 0;
        // On the first round OnSplitEnd runs at once. After that it waits
        // PieceSpeed.Speed.OnSplitEnd seconds, which gives the scatter time to play, and
        // isremoveBallanceObj is flagged.
        if (gameClass.isFirstRound)
        {
            OnSplitEnd();
            gameClass.isFirstRound = false;
        }
        else
        {
            Invoke("OnSplitEnd", PieceSpeed.Speed.OnSplitEnd);
            gameClass.isremoveBallanceObj = true;
        }
        // While the trusteeship button is visible, every betting and menu button, the bet slider
        // and each prop purchase button are disabled, and the prop tips are shown.
        if (GameUI.Btn_Trusteeship.activeSelf)
        {
            //关闭按钮
            GameUI.Btn_Addcount.GetComponent<UIButton>().isEnabled = false;
            GameUI.Btn_MakeSure.GetComponent<UIButton>().isEnabled = false;
            GameUI.Btn_SuperBet.GetComponent<UIButton>().isEnabled = false;
            GameUI.Btn_VedioGame.GetComponent<UIButton>().isEnabled = false;
            GameUI.Btn_MyBank.GetComponent<UIButton>().isEnabled = false;
            GameUI.Btn_ClubDole.GetComponent<UIButton>().isEnabled = false;
            GameUI.Btn_Minuscount.GetComponent<UIButton>().isEnabled = false;
            GameUI.Btn_Trusteeship.GetComponent<UIButton>().isEnabled = false;
            GameUI.Btn_TrusteeshipCancel.GetComponent<UIButton>().isEnabled = false;
            GameUI.Slider_Count.gameObject.GetComponent<BoxCollider>().enabled = false;
            GameUI.Slider_Count.gameObject.GetComponent<UISlider>().enabled = false;
            GameUI.Slider_Count.transform.Find("Foreground").gameObject.SetActive(false);
            GameUI.Slider_Count.transform.Find("Thumb").gameObject.SetActive(false);
            for (int i = 0; i < PropsPanel.List_BtnBuyProps.Count; i++)
            {
                PropsPanel.List_BtnBuyProps[i].GetComponent<UIButton>().isEnabled = false;
            }
            for (int i = 0; i < PropsPanel.List_Label_Tips.Count; i++)
            {
                PropsPanel.List_Label_Tips[i].SetActive(true);
            }
        }
        if (UserInfo.isNewbie)
        {
            GameUI.Btn_NewBieSkip.GetComponent<UIButton>().isEnabled = false;
        }
    }

    void ShowSpit()
    {
        // Each piece gets a random velocity: upward from 0 to 22, sideways up to 8 in a random
        // direction, and depth from -1 to 0. Draws of 0.5 give (plus or minus 4, 11, -0.5).
        float m = 22;            //向上抛出速度的最大值
        float n = 8;             //水平速度的最大值
        float s = -1;            //纵深速度的最大值
        foreach (GameObject go in pieceList)
        {
            float a;
            float c;
            float b = UnityEngine.Random.value * m;
            c = UnityEngine.Random.value * s;
            if (UnityEngine.Random.value < 0.5F)
            {
                a = UnityEngine.Random.value * n;
            }
            else
            {
                a = UnityEngine.Random.value * n * -1;
            }
            // Only pieces without a Rigidbody are launched. The body is added, its velocity is set
            // and then its mass is set to 10000. A piece that already has a body is left
            // untouched.
            if (go.GetComponent<Rigidbody>() == null)
            {
                go.AddComponent<Rigidbody>();
                go.GetComponent<Rigidbody>().velocity = new Vector3(a, b, c);
                go.GetComponent<Rigidbody>().mass = 10000;
            }
        }
        NGUITools.PlaySound(GlobalClass.MusicInfo.Go_Radio_GemSpreadOut);
    }
    #endregion
}
