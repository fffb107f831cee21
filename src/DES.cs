/*
 * Declares a class DES that has no members.
 */
using UnityEngine;

public class DES {
}
