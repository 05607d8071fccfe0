/*
 * Empty screen class that adds nothing to BaseUI's behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartUI : BaseUI
{
  
}
