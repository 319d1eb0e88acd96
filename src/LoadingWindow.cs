/*
 * Defines a window type that adds no members to its BaseWindowWrapper base.
 */
using UnityEngine;

public class LoadingWindow : BaseWindowWrapper<LoadingWindow>
{
   
}
