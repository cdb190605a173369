/*
 * Drives the roulette screen. Each frame it updates the roulette, coin shop, candy shop and
 * top-info dialogs. During OnGUI it draws a background and those dialogs, disabling input while a
 * blocking dialog is open or a roulette event is running.
 */
using UnityEngine;

public class Roulette
{
 GUISprite bgSprite;

 private bool enableGUI_ = true;
 
 public Roulette()
 {
  bgSprite = GUIResMgr.LoadSprite("img_main_02", 0, 0);
 }
 
 public bool enableGUI
 {
  get {return enableGUI_;}
 }


 
 public void Update()
 {
  Main.I.guiRouletteEventDlg.Update();
  Main.I.guiCoinShopDlg.Update();
  Main.I.guiCandyShopDlg.Update();
  Main.I.guiTopInfoDlg.Update();
 }
 
 public void OnGUI()
 {
  EnableGUI();
  
  GUI.enabled = enableGUI;
  bgSprite.OnGUI(true);
  Main.I.guiRouletteEventDlg.OnGUI();
  Main.I.guiCoinShopDlg.OnGUI();
  Main.I.guiCandyShopDlg.OnGUI();
  
  
  Main.I.guiTopInfoDlg.OnGUI();
 }

 private void EnableGUI()
 {
  bool enableGUI = true;
  
  if (Main.I.guiWaitDlg.enable == true)
   enableGUI = false;
  else if (Main.I.guiExitDlg.enable == true)
   enableGUI = false;
  else if (Main.I.guiFadeOut.enable == true)
   enableGUI = false;

  else if (Main.I.GetDlgCount() > 0)
   enableGUI = false;

  else if (Main.I.guiRouletteEventDlg.IsPlayEvent() == true)
   enableGUI = false;

  enableGUI_ = enableGUI;
  Main.I.guiRouletteEventDlg.enableGUI = enableGUI;
  // The top-info buttons depend only on the event state, not on the other blocking conditions.
  Main.I.guiTopInfoDlg.enableBtn = !Main.I.guiRouletteEventDlg.IsPlayEvent();
 }
}
