/*
 * Declares an empty class that holds no fields, state or behavior.
 */
using UnityEngine;

public class BigUnit {
}
