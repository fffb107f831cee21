/*
 * Static byte helpers for the network layer. They copy and join arrays, convert ints, strings and
 * structs through Marshal, and split a received packet with Analyse into main ID, assistant ID and
 * payload, decrypting the payload when the server class's flag is set. The class also formats
 * numbers with thousands separators and opens URLs per platform.
 */
using UnityEngine;
using System.Runtime.InteropServices;//Marshal这个属于System.Runtime.InteropServices，用来进行C#和C++结构体之间转换。
using System.Text;
using System;

/// <summary>
/// 公共工具类
/// </summary>
public class ComClass {
    public ComClass() { }
    /// <summary>
    /// Every Analyse call fills and returns this same static instance, so a caller that keeps a
    /// result sees it change on the next call.
    /// </summary>
    private static AnalyseDataStruct ads = new AnalyseDataStruct();//消息解析的放回结构
	//公共方法 连接两个字节数组
	public static byte[] ConnectBytes(byte[] dataA,byte[] dataB)
	{
		byte[] addBytes = null;
		// A null dataB just copies dataA; a null dataA throws.
		if(dataB == null)
		{
			addBytes = new byte[dataA.Length];
			dataA.CopyTo(addBytes,0);
			return addBytes;
		}
		addBytes = new byte[dataA.Length + dataB.Length];
		dataA.CopyTo(addBytes,0);
		dataB.CopyTo(addBytes,dataA.Length);
		return addBytes;
	}
	//int转换成byte
	public static byte[] intToByte(int i)
	{
        return BitConverter.GetBytes(i);
    }
	//byte转换成int
	public static int byteToInt(byte[] b)
	{
		// Reads the first four bytes in BitConverter's platform byte order, the same order
		// intToByte writes.
		return BitConverter.ToInt32(b,0);
	}
	//字节数组转String
	public static string ByteToString(byte[] byteArray){
		return System.Text.Encoding.UTF8.GetString(byteArray);
	}
	/// <summary>
	/// 内存拷贝
	/// </summary>
	/// <param name="des">目的</param>
	/// <param name="sou">源头</param>
	/// <param name="start">目的起始位置</param>
	public static void MemCpy(byte[] des ,byte[] sou ,int start){
		// Copies all of sou into des from start; des must have room for sou.Length bytes from
		// there, or the indexer throws.
		for(int i=0;i<sou.Length;i++){
			des[start+i] = sou[i];
		}
	}

    /// <summary>
    /// 内存拷贝
    /// </summary>
    /// <param name="des">目的</param>
    /// <param name="sou">源头</param>
    /// <param name="start">目的起始位置</param>
    public static void MemCpy(byte[] des, byte[] sou, int start,int length,string str)
    {
        for (int i = 0; i < length; i++)
        {
            des[start + i] = sou[i];
        }
    }
	
	/// <summary>
	/// 内存拷贝
	/// </summary>
	/// <param name="des">目的</param>
	/// <param name="sou">源头</param>
	/// <param name="start1">目的起始位置</param>
	/// <param name="start2">源头起始位置</param>
	/// <param name="length">拷贝长度</param>
	public static void MemCpy(byte[] des ,byte[] sou ,int start1,int start2,int length){
        // Returns without copying when either range would run past its array, so a copy that
        // doesn't fit fails silently instead of throwing.
        if (des.Length - start1 < length || sou.Length - start2 < length)
        {
            return;
        }
		for(int i=0;i<length;i++){
			des[start1+i] = sou[start2+i];
		}
	}

    /// <summary>
    /// 检查结构体消息是否正确
    /// </summary>
    public static bool CheckStructIsRight(byte[] by, Type ty)
	{
		// True when the buffer holds at least the struct's marshaled size; extra bytes are
		// allowed.
		if(by.Length < Marshal.SizeOf(ty))
		{
			return false;
		}
		return true;	
    }

    #region 结构体和字节数组运算BytesToStruct/StructToBytes
    //Byte 转为 Struct
    public static T BytesToStruct<T>(byte[] bytes, int start = 0)
	{
		int size = Marshal.SizeOf(typeof(T));
		IntPtr buffer = Marshal.AllocHGlobal(size);//创建非托管内存存储 开辟一块空间
		// Needs at least size bytes after start, or Marshal.Copy throws.
		Marshal.Copy(bytes,start,buffer,size);//C#语言中进行非托管内存的操作读写
		object struct1 = Marshal.PtrToStructure(buffer, typeof(T));//把读出的非托管内存转换为结构化的对象
		Marshal.FreeHGlobal(buffer);//释放非托管内存,和分配的方法相对应
		return (T)struct1;
	}
    public static byte[] StructToBytes(object structObj)
	{
		int size = Marshal.SizeOf(structObj);
		byte[] bytes = new byte[size];
		IntPtr structPtr = Marshal.AllocHGlobal(size);//创建非托管内存存储 开辟一块空间
		Marshal.StructureToPtr(structObj, structPtr, false);//将数据从结构化对象封送到指针
		Marshal.Copy(structPtr, bytes, 0, size);//C#语言中进行非托管内存的操作读写
		Marshal.FreeHGlobal(structPtr); //释放非托管内存,和分配的方法相对应
        return bytes;
    }
    #endregion

    //string 转为 Byte
    public static byte[] StringToByte(string str) {
        return Encoding.UTF8.GetBytes(str);
    }

    //从ByteArray转换为UTF8String
    public static String TransForToUTF8(byte[] data)
    {
        return Encoding.UTF8.GetString(data);
    }


    /// <summary>
    /// 解析数据
    /// </summary>
    /// <param name="byteMessage">数据</param>
    public static AnalyseDataStruct Analyse(byte[] byteMessage)
    {
        int headLegth = Marshal.SizeOf(typeof(ServerPackHead));
        // The buffer must cover the header and the three 4-byte fields read below.
        if (byteMessage == null || byteMessage.Length < Math.Max(headLegth, 12))
        {
            throw new ArgumentException("byteMessage");
        }
        // Header layout: bytes 0-3 hold the total length, 4-7 the main ID and 8-11 the assistant
        // ID.
        byte[] inByte = new byte[4];
        MemCpy(inByte, byteMessage, 0, 4, "C");
        int TotalLen = ComClass.byteToInt(inByte);      //计算消息总长度
        MemCpy(inByte, byteMessage, 0, 4, 4);
        int mainID = ComClass.byteToInt(inByte);        //计算消息主ID
        MemCpy(inByte, byteMessage, 0, 8, 4);
        int assistID = ComClass.byteToInt(inByte);      //计算消息副ID
        // TotalLen includes the header, so a header of H bytes and a TotalLen of 40 give 40 − H
        // payload bytes; bytes past TotalLen are ignored.
        if (TotalLen < headLegth || TotalLen > byteMessage.Length)
        {
            throw new ArgumentException("byteMessage");
        }
        byte[] data = new byte[TotalLen - headLegth];								//数据包的数据
        MemCpy(data, byteMessage, 0, headLegth, TotalLen - headLegth);

        ads.MainID = mainID;
        ads.AssistantID = assistID;
        ads.Data = data;

        //解密数据
        if (ServerClass.serverClass.getPwd && data != null)
        {
            ads.Data = AES.Decrypt(data, "");
        }
        return ads;
    }

	public static string GetMac(){
		string macAddress = string.Empty;
		return macAddress;
	}

	//调用js
	public static void LoadUrl(string url){
		// The Windows editor and player open the URL directly, the web player calls the page's
		// LoadUrl function, and other platforms do nothing.
		if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor || UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer) {
			Application.OpenURL (url);
		} else if (UnityEngine.Application.platform == RuntimePlatform.WindowsWebPlayer) {
			Application.ExternalCall ("LoadUrl", url);
		}
	}

    /// <summary>
    /// 字符串转化为带逗号的字符串
    /// </summary>
    /// <param name="originalStr">原始字符串</param>
    /// <returns>带逗号的字符串</returns>
    public static string ConventCommaStr(string originalStr)
    {
        // Counts characters, not digits, and groups them from the right: "1234567" has length 7,
        // quotient 2 and remainder 1, so it gets three groups.
        if (originalStr == null || originalStr == string.Empty)
        {
            return originalStr;
        }
        // 源字符串长度
        int byteLength = originalStr.Length;
        // 位数没有达到千位，直接返回原字符串
        if (byteLength <= 3)
        {
            return originalStr;
        }

        // 求出源字符串长度除以3的商
        int quotient = originalStr.Length / 3;
        // 求出源字符串长度除以3的余数
        int remainder = originalStr.Length % 3;

        string[] stringZu = null;
        // 如果长度是3的倍数
        if (remainder == 0)
        {
            stringZu = new string[quotient];
        }
        // 如果长度不是3的倍数
        else
        {
            // 长度加1，以装下余下的几位数
            stringZu = new string[quotient + 1];
        }

        // 将小分区装入大分区
        for (int i = 0; i < stringZu.Length; i++)
        {
            string subStr = null;
            // Walks back three characters at a time: byteLength 4 takes "567", 1 takes "234", then
            // −2 takes the first remainder characters, "1"; when the length is a multiple of 3 the
            // last group starts at 0 and the remainder branch is never reached.
            byteLength -= 3;
            // 如果长度达到3的倍数
            if (byteLength < 0)
            {
                // 截取前面不足三位的部分
                subStr = originalStr.Substring(0, remainder);       
            }
            else
            {
                // 从第一个未截取字符的地方开始截取
                subStr = originalStr.Substring(byteLength, 3);      
            }

            // 将截取的小分区集体放在大分区里面，注意顺序
            stringZu[i] = subStr + ",";  
        }
        // 将大分区倒过来输入字符串变量
        string originalStrResult = string.Empty;
        // Groups were stored right to left, so they are joined in reverse, giving "1,234,567,"
        // before the trailing comma is cut.
        for (int i = stringZu.Length; i > 0; i--)
        {
            originalStrResult = originalStrResult + stringZu[i - 1];
        }

        // 把后面一个多余的逗号去掉在作为结果返回
        return originalStrResult.Substring(0, originalStrResult.Length - 1);    
    }

    /// <summary>
    /// 逗号字符串转化为纯数字字符串
    /// </summary>
    /// <param name="originalStr">原始字符串</param>
    public static string ConventNumStr(string originalStr)
    {
        string resultStr = null;
        // Empty entries are dropped, so "1,,234" gives "1234"; an empty input or one made only of
        // commas returns null, because resultStr starts as null.
        string[ ] resultZu = originalStr.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < resultZu.Length; i++)
        {
            resultStr += resultZu[i];
        }

        return resultStr;
    }
}
