/*
 * Plain enemy that inherits every behaviour from Enemy unchanged.
 */
using UnityEngine;

public class Enemy2 : Enemy
{
    
}
