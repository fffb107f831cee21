/*
 * Reports hits to UI Root by storing the collider's name globally and sending NextFloor. Trigger
 * exits count only for names starting with Cube, while collisions count for any name.
 */
using UnityEngine;

public class fireball : MonoBehaviour {
    /// <summary>
    /// 火球脚本
    /// </summary>
    private GameObject Go_root;//根节点

    void Start()
    {
        Go_root = GameObject.Find("UI Root");
    }
    void OnTriggerExit(Collider other)
    {

        if (other.name.StartsWith("Cube"))
        {
            MonoBehaviour.print(other.name);
            GlobalClass.SearchClass.str_colliderName = other.name;//碰撞器名字保存
            Go_root.SendMessage("NextFloor");

        }
    }
    //碰撞穿过
    void OnCollisionEnter(Collision collision)
    {

            GlobalClass.SearchClass.str_colliderName = collision.collider.name;//碰撞器名字保存
            Go_root.SendMessage("NextFloor");
    }
}
