/*
 * Registers texture resources with render queues, then builds world-space sprites from named cells
 * of those texture atlases. Both sprite managers and draw objects are pooled for reuse. Init must
 * run first: it derives the screen's world size from the main orthographic camera and registers
 * every resource, and LoadSprite relies on both. LoadSprite maps a name to a cell rectangle and
 * grid; LoadAnimSprite or LoadIndexSprite then turn top-left pixel positions into world positions,
 * take a pooled SpriteManager and attach a new or reused GameObject. ReleaseSprite returns the
 * object and manager to their pools.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

static public class ResMgr
{


 /// <summary>
 /// World-space size of the visible area; the half sizes shift pixel-based positions so the screen
 /// centre maps to the world origin.
 /// </summary>
 private static float nativeWidth_;
 private static float nativeHeight_;
 private static float nativeHalfWidth_;
 private static float nativeHalfHeight_;
 /// <summary>
 /// World units per pixel on each axis, used to turn a cell's pixel size into a drawn size.
 /// </summary>
 private static float nativePixelRatioX_;
 private static float nativePixelRatioY_;
 /// <summary>
 /// Screen size in pixels from Util, the reference space for every x and y argument.
 /// </summary>
 private static float viewWidth_;
 private static float viewHeight_;

 /// <summary>
 /// Registration record for one resource name: which texture it uses and which render queue its
 /// material gets.
 /// </summary>
 private class TexInfo
 {
  public string texName;
  
  public int renderQueue;
 }
    
 /// <summary>
 /// Resource name to its registration, filled only by LoadRes; a name must be here before any
 /// sprite can use it.
 /// </summary>
 private static Dictionary<string, TexInfo> texMgrs_ = new Dictionary<string, TexInfo>();
 /// <summary>
 /// Per-resource lists of idle SpriteManager instances; PopSpriteManager takes from index 0 and
 /// ReleaseSprite appends.
 /// </summary>
 private static Dictionary<string, ArrayList> availableSpriteMgrs_ = new Dictionary<string, ArrayList>();

 /// <summary>
 /// Idle draw GameObjects parked by ReleaseSprite, reused by NewDrawObject before any new one is
 /// created.
 /// </summary>
 private static Stack drawObjects_ = new Stack();

 /// <summary>
 /// Both sizes come from Camera.main, so the main camera must be orthographic and set up before
 /// this call. Example: a 480 by 720 view with orthographic size 3.6 gives nativeHeight 7.2,
 /// nativeWidth 4.8 and 0.01 world units per pixel on each axis. A second call returns false,
 /// because LoadRes rejects names that are already registered.
 /// </summary>
 static public bool Init()
 {
  viewWidth_ = Util.WIDTH;
  viewHeight_ = Util.HEIGHT;
  
  float viewRatio = viewWidth_ / viewHeight_;
  nativeHeight_
   = Camera.main.orthographicSize * 2f;
  nativeWidth_ = nativeHeight_ * viewRatio;
  nativeHalfWidth_ = nativeWidth_ / 2f;
  nativeHalfHeight_ = nativeHeight_ / 2f;
  nativePixelRatioX_ = nativeWidth_ / viewWidth_;
  nativePixelRatioY_ = nativeHeight_ / viewHeight_;
  
  return LoadAllRes();
 }

 /// <summary>
 /// Registers each atlas and stops at the first failure. A higher render queue draws later in
 /// Unity, so the background registered at 1000 draws before the gems at 1004.
 /// </summary>
 static private bool LoadAllRes()
 {
  if (LoadRes("bg_ingame_coin", "bg_ingame_coin", 1001) == false)
   return false;
  
  if (LoadRes("bg_ingame_cover", "bg_ingame_cover", 1001) == false)
   return false;
  
  if (LoadRes("bg_ingame_time", "bg_ingame_time", 1001) == false)
   return false;
  
  if (LoadRes("bg_ingame_avatar", "bg_ingame_avatar", 1001) == false)
   return false;
  
  if (LoadRes("bg_ingame_item", "bg_ingame_item", 1001) == false)
   return false;
  
  if (LoadRes("gem", "gem", 1004) == false)
   return false;
  
  if (LoadRes("gem-sel", "gem-sel", 1005) == false)
   return false;
  
  if (LoadRes("gem-link", "gem-link", 1006) == false)
   return false;
  
  if (LoadRes("effect_text_score", "effect_text_score", 1003) == false)
   return false;
  
  if (LoadRes("effect_text_number", "effect_text_number", 1012) == false)
   return false;
  
  if (LoadRes("effect_text", "effect_text", 1012) == false)
   return false;
  
  // Key and texture name differ here: sprites asking for this key draw from the texture registered
  // under the other name.
  if (LoadRes("effect_time-warning", "bg_white-box", 1002) == false)
   return false;
  
  
  if (LoadRes("effect_frog", "effect_frog", 1008) == false)
   return false;
  
  if (LoadRes("explosion", "explosion", 1008) == false)
   return false;
  
  if (LoadRes("explosion-bomb", "explosion-bomb", 1008) == false)
   return false;
  
  if (LoadRes("explosion-line", "explosion-line", 1008) == false)
   return false;
  
  if (LoadRes("explosion-combo", "explosion-combo", 1009) == false)
   return false;
  
  if (LoadRes("explosion-cham", "explosion-cham", 1009) == false)
   return false;
  
  if (LoadRes("explosion-frog", "explosion-frog", 1009) == false)
   return false;
  
  if (LoadRes("fx_combo", "fx_combo", 1010) == false)
   return false;
  
  if (LoadRes("fx_fever-mode", "fx_fever-mode", 1010) == false)
   return false;
  
  if (LoadRes("img_game", "img_game", 1000) == false)
   return false;
  
  if (LoadRes("img_ingame_time-bar1", "img_ingame_time-bar1", 1002) == false)
   return false;
  
  return true;
 }

   /// <summary>
   /// Returns null for any name not listed below. x and y are pixels from the view's top-left.
   /// Unless centered is true they mark the sprite's top-left corner; otherwise they mark its
   /// centre.
   /// </summary>
   static public Sprite LoadSprite(
  string spriteName,
  float x, float y, float z, bool centered = false
  )
 {
  Sprite sprite = null;

  switch (spriteName)
  {
  case "bg_ingame_coin":
   sprite = LoadIndexSprite(
    x, y, z, centered, "bg_ingame_coin",
    0,0,136,35,
    1, 1, 1);
   break;
  case "bg_ingame_cover":
   sprite = LoadIndexSprite(
    x, y, z, centered, "bg_ingame_cover",
    0,0,84,35,
    1, 1, 1);
   break;
  case "bg_ingame_time":
   sprite = LoadIndexSprite(
    x, y, z, centered, "bg_ingame_time",
    0,0,478,24,
    1, 1, 1);
   break;
  case "bg_ingame_avatar":
   sprite = LoadIndexSprite(
    x, y, z, centered, "bg_ingame_avatar",
    0,0,134,70,
    1, 1, 1);
   break;
  case "bg_ingame_item":
   sprite = LoadIndexSprite(
    x, y, z, centered, "bg_ingame_item",
    0,0,196,70,
    1, 1, 1);
   break;


  // All seven gem kinds share one atlas with one row of 78-pixel cells each. iconY picks the row,
  // so gems-type3 gives iconY 2 and its cells start at y 156.
  case "gems-type1":
  case "gems-type2":
  case "gems-type3":
  case "gems-type4":
  case "gems-type5":
  case "gems-type6":
  case "gems-type7":
   float iconY = 0;
   switch (spriteName)
   {
   case "gems-type1": iconY = 0; break;
   case "gems-type2": iconY = 1; break;
   case "gems-type3": iconY = 2; break;
   case "gems-type4": iconY = 3; break;
   case "gems-type5": iconY = 4; break;
   case "gems-type6": iconY = 5; break;
   case "gems-type7": iconY = 6; break;
   }
   // The first call creates the sprite. Each following call passes it back in, so all seven
   // animations join that one sprite and manager instead of making new ones. Column offsets pick
   // each animation's strip; for example, 234 is the fourth 78-pixel column.
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem",
    0,78 * iconY,78,78,
    1, 1, 1, 1,
    "gem-down-anim", null, 0);
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem",
    0,78 * iconY,78,78,
    2, 1, 2, 2,
    "gem-stand-anim", sprite, 0);
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem",
    234,78 * iconY,78,78,
    3, 1, 3, 10,
    "gem-sel-anim", sprite, -1);
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem",
    156,78 * iconY,78,78,
    1, 1, 1, 2,
    "gem-surprise-anim", sprite, 0);
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem",
    468,78 * iconY,78,78,
    2, 1, 2, 10,
    "gem-combo-mode-anim", sprite, -1);
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem",
    624,78 * iconY,78,78,
    2, 1, 2, 10,
    "gem-full-anim", sprite, -1);
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem",
    780,78 * iconY,78,78,
    2, 1, 2, 10,
    "gem-no-food", sprite, -1);
   break;
  // Each special gem takes a strip of four 78-pixel cells at its own y offset, with its own
  // animation and no stacking.
  case "gems-special-link":
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem",
    0, 780, 78, 78,
    4, 1, 4, 18,
    "gems-special-link-anim", null, -1);
   break;
  case "gems-special-line":
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem",
    0, 858, 78, 78,
    4, 1, 4, 18,
    "gems-special-line-anim", null, -1, true);
   break;
  case "gems-special-rand-normal":
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem",
    0, 936, 78, 78,
    4, 1, 4, 10,
    "gem-special-rand-normal-anim", null, -1);
   break;
  case "gems-special-rand-hyper":
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem",
    312, 936, 78, 78,
    4, 1, 4, 10,
    "gem-special-rand-hyper-anim", null, -1);
   break;
  // Laid out as one column of five cells rather than a row.
  case "gems-special-cham":
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem",
    0, 0, 78, 78,
    1, 5, 5, 10,
    "gem-special-cham-anim", null, -1);
   break;

  // These read from the gem-sel atlas; the trailing true sets loopReverse on the animation.
  case "gem-coin":
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem-sel",
    0,156,78,78,
    9, 1, 9, 20,
    "gem-coin-anim", null, -1, true);
   break;
  case "gem-sausage":
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem-sel",
    0,312,78,78,
    9, 1, 9, 10,
    "gem-sausage-anim", null, -1, true);
   break;
  // Built with LoadIndexSprite, so these eight cells get no frame rate or loop settings of their
  // own.
  case "gem-mult":
   sprite = LoadIndexSprite(
    x, y, z, centered, "gem-sel",
    0,234,78,78,
    8, 1, 8);
   break;
  case "gem-sel":
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem-sel",
    0,0, 100,100,
    10, 1, 10, 10,
    "gem-sel-anim", null, -1);
   break;


  // Same cells and settings as gem-sel; only the animation name differs.
  case "hint":
   sprite = LoadAnimSprite(
    x, y, z, centered, "gem-sel",
    0,0, 100,100,
    10, 1, 10, 10,
    "hint-anim", null, -1);
   break;

  // One column of eight 78-pixel cells, starting at y 78.
  case "arrow":
   sprite = LoadIndexSprite(
    x, y, z, centered, "gem-link",
    0,78,78,78,
    1, 8, 8);
   break;

  // Digit strips hold 15 equal cells in a row. Score-digit cells are 30 pixels wide, so cell n
  // starts at x 30n.
  case "score-digit":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text_score",
    0,0,30,37,
    15,1,15);
   break;
  case "coin-digit":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text_score",
    0,37,18,23,
    15,1,15);
   break;
  // Single 24 by 23 cells taken from the same 23-pixel row as the coin digits.
  case "coin-img":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text_score",
    198,37, 24,23,
    1,1,1);
   break;
  case "sausage-img":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text_score",
    222,37, 24,23,
    1,1,1);
   break;
  case "link-count-digit":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text_number",
    0,0,36,57,
    15,1,15);
   break;
  case "ghost-count-digit":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text_number",
    0,57,28,46,
    15,1,15);
   break;
  case "second-count-digit":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text_number",
    0,103,33,51,
    15,1,15);
   break;
  case "ghost-unit":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text_number",
    420,57,105,46,
    1, 1, 1);
   break;
  case "second-unit":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text_number",
    495,103,180,51,
    1, 1, 1);
   break;
  // Five cells stacked vertically, each 134 by 33.
  case "combo-text":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text_number",
    0,104,134,33,
    1,5,5);
   break;
  case "combo-count-digit":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text_number",
    0,153,50,55,
    15,1,15);
   break;
  case "combo":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text_number",
    497,153,204,55,
    1, 1, 1);
   break;
  case "time-up":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text",
    0,0,480,172,
    1, 1, 1);
   break;
  case "no-move":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text",
    0,172,480,100,
    1, 1, 1);
   break;
  case "fever-time":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text",
    0,272,480,123,
    1, 1, 1);
   break;
  case "ready":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text",
    0,395,480,160,
    1, 1, 1);
   break;
  case "go":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_text",
    0,555,480,172,
    1, 1, 1);
   break;
  // A 4 by 4 pixel cell; the drawn sprite is only its cell size times the pixel ratio.
  case "effect_time-warning":
   sprite = LoadIndexSprite(
    x, y, z, centered, "effect_time-warning",
    0,0,4,4,
    1, 1, 1);
   break;

  case "effect_frog-normal":
   sprite = LoadAnimSprite(
    x, y, z, centered, "effect_frog",
    0,0,234,234,
    4, 2, 8, 16,
    "effect_frog-normal-anim", null, 0);
   break;
  case "effect_frog-hyper":
   sprite = LoadAnimSprite(
    x, y, z, centered, "effect_frog",
    0,512,234,234,
    4, 2, 8, 16,
    "effect_frog-hyper-anim", null, 0);
   break;

  case "explosion":
   sprite = LoadAnimSprite(
    x, y, z, centered, "explosion",
    0,0, 120,120,
    8, 1, 8, 18,
    "explosion-anim", null, 0);
   break;

  // Bomb, line and plain explosions share the animation name explosion-anim but use different
  // atlases, cell sizes and grids. The bomb grid is 5 by 2 with 10 frames.
  case "explosion-bomb":
   sprite = LoadAnimSprite(
    x, y, z, centered, "explosion-bomb",
    0,0, 200,200,
    5, 2, 10, 24,
    "explosion-anim", null, 0);
   break;

  case "explosion-line":
   sprite = LoadAnimSprite(
    x, y, z, centered, "explosion-line",
    0,0, 78,78,
    9, 1, 9, 24,
    "explosion-anim", null, 0);
   break;
  case "explosion-combo":
   sprite = LoadAnimSprite(
    x, y, z, centered, "explosion-combo",
    0,0, 150,150,
    6, 2, 10, 18,
    "explosion-combo-anim", null, 0);
   break;
  case "explosion-frog":
   sprite = LoadAnimSprite(
    x, y, z, centered, "explosion-frog",
    0,0, 120,120,
    8, 1, 8, 16,
    "explosion-frog-anim", null, 0);
   break;
  case "explosion-cham":
   sprite = LoadAnimSprite(
    x, y, z, centered, "explosion-cham",
    0,0, 100,100,
    10, 1, 10, 18,
    "explosion-cham-anim", null, 0);
   break;


  // Three cells in one column, each 480 by 90.
  case "fx_combo":
   sprite = LoadIndexSprite(
    x, y, z, centered, "fx_combo",
    0,0,480,90,
    1, 3, 3);
   break;
  case "fx_fever-mode":
   sprite = LoadAnimSprite(
    x, y, z, centered, "fx_fever-mode",
    0,0,240,360,
    4, 1, 4, 10,
    "fx_fever-mode-anim", null, -1 );
   break;

  
  case "img_game":
   sprite = LoadIndexSprite(
    x, y, z, centered, "img_game",
    0, 0, 480, 720,
    1, 1, 1
    );
   break;
  
  case "img_ingame_time-bar1":
   sprite = LoadIndexSprite(
    x, y, z, centered, "img_ingame_time-bar1",
    0, 0, 478, 24,
    1, 1, 1
    );
   break;
  }
  
  return sprite; 
 }

 /// <summary>
 /// Builds a UV animation over a grid of cells starting at cellX, cellY. It either appends that
 /// animation to meSprite or creates a new sprite on a pooled manager. When meSprite is given, the
 /// computed position and size are not applied to it.
 /// </summary>
 static Sprite LoadAnimSprite(
  float x, float y, float z,
  bool centered,
  string resName,
  float cellX, float cellY,
  float cellWidth, float cellHeight,
  int xCount, int yCount, int totalCount,
  float frameRate,
  string animName,
  Sprite meSprite,
  int loopCycle,
  bool loopReverse = false)
 {
  float draw_x = LeftTopCoordXTo(x);
  float draw_y = LeftTopCoordYTo(y);
  
  SpriteManager manager;
  Sprite resultSprite = null;

  // Stacked animations reuse the first sprite's manager, so no second manager is taken from the
  // pool.
  if (meSprite != null)
  {
   manager = meSprite.manager;
  }
  else
  {
   manager = PopSpriteManager(resName, x, y, z);
  }
  
  // No sprite is made when no manager can be obtained.
  if (manager == null)
  {
   return null;
  }

  Vector2 subCoord = manager.PixelCoordToUVCoord(
   new Vector2(cellX, cellY));

  Vector2 cellSize = manager.PixelSpaceToUVSpace(
   new Vector2(cellWidth, cellHeight));

  // The converted pixel coordinate is the cell's top-left corner; subtracting the UV cell height
  // gives the corner one cell height lower in UV space.
  subCoord.y -= cellSize.y;

  // Drawn size follows the cell's pixel size; at 0.01 units per pixel, a 78-pixel cell is 0.78
  // units wide.
  float draw_width =  nativePixelRatioX_ * cellWidth;
  float draw_height = nativePixelRatioY_ * cellHeight;

  // Sprites are positioned by their centre, so a top-left point moves right by half the width and
  // down by half the height. World y grows upward, hence the subtraction.
  if (centered == false)
  {
   draw_x += draw_width / 2f;
   draw_y -= draw_height / 2f;
  }
  
  UVAnimation uvAnim = new UVAnimation();

  uvAnim.BuildUVAnim(
   subCoord, cellSize,
   xCount, yCount, totalCount, frameRate);
  
  uvAnim.loopCycles = loopCycle;
  uvAnim.loopReverse = loopReverse;
  
  uvAnim.name = animName;
  
  // For stacked animations nothing else changes; the sprite keeps its original position and size.
  if (meSprite != null)
  {
   meSprite.AddAnimation(uvAnim);
   return meSprite;
  }
  
  // The quad starts on the first cell with its UV size; AddAnimation then attaches the full frame
  // list.
  GameObject obj = NewDrawObject(draw_x, draw_y, z);
  resultSprite = manager.AddSprite(
   obj,
   draw_width,
   draw_height,
   subCoord,
   uvAnim.cellSize,
   false);
  
  resultSprite.AddAnimation(uvAnim);
  
  // Keeps the original top-left pixel position and cell size on the sprite for code that works in
  // view pixels.
  resultSprite.pixelX = x;
  resultSprite.pixelY = y;
  resultSprite.pixelWidth = cellWidth;
  resultSprite.pixelHeight = cellHeight;
  
  return resultSprite;
 }

 /// <summary>
 /// Same set-up as LoadAnimSprite, with these differences: it always takes a new manager and draw
 /// object, builds the grid with a frame rate of 1, and hands it to SetImgAnim instead of
 /// AddAnimation, without loop settings.
 /// </summary>
 static Sprite LoadIndexSprite(
  float x, float y, float z,
  bool centered,
  string resName,
  float cellX, float cellY,
  float cellWidth, float cellHeight,
  int xCount, int yCount, int totalCount)
 {
  float draw_x = LeftTopCoordXTo(x);
  float draw_y = LeftTopCoordYTo(y);
  
  SpriteManager manager;
  Sprite resultSprite = null;
  
  manager = PopSpriteManager(resName, x, y, z);
  
  if (manager == null)
  {
   return null;
  }
  
  Vector2 subCoord = manager.PixelCoordToUVCoord(
   new Vector2(cellX, cellY));

  Vector2 cellSize = manager.PixelSpaceToUVSpace(
   new Vector2(cellWidth, cellHeight));
  
  subCoord.y -= cellSize.y;

  float draw_width =  nativePixelRatioX_ * cellWidth;
  float draw_height = nativePixelRatioY_ * cellHeight;
  
  if (centered == false)
  {
   draw_x += draw_width / 2f;
   draw_y -= draw_height / 2f;
  }
  
  UVAnimation uvAnim = new UVAnimation();
  
  uvAnim.BuildUVAnim(
   subCoord, cellSize,
   xCount, yCount, totalCount, 1);

  GameObject obj = NewDrawObject(draw_x, draw_y, z);
  resultSprite = manager.AddSprite(
   obj,
   draw_width,
   draw_height,
   subCoord,
   uvAnim.cellSize,
   false);

  resultSprite.SetImgAnim(uvAnim);
  
  resultSprite.pixelX = x;
  resultSprite.pixelY = y;
  resultSprite.pixelWidth = cellWidth;
  resultSprite.pixelHeight = cellHeight;
  
  return resultSprite;
 }

 /// <summary>
 /// Pops a parked object when one exists; ReleaseSprite already reset its rotation and scale, so
 /// only position is set here. New objects get a DrawCtrl component once and keep it through reuse.
 /// </summary>
 static GameObject NewDrawObject(float x, float y, float z)
 {
  GameObject obj;
  
  if (drawObjects_.Count > 0)
  {
   obj = (GameObject)drawObjects_.Pop();
   obj.transform.position = new Vector3(x, y, z);
  }
  else
  {
   obj = new GameObject("DrawObject");
   obj.transform.position = new Vector3(x, y, z);
   obj.AddComponent<DrawCtrl>();
  }
  
  return obj;
 }

 /// <summary>
 /// Maps a pixel x measured from the view's left edge to world x with the origin at the centre.
 /// With nativeWidth 4.8 and viewWidth 480, x 0 gives -2.4 and x 480 gives 2.4.
 /// </summary>
 static public float LeftTopCoordXTo(float x)
 {
  float fixedX = x / viewWidth_ * nativeWidth_;
  fixedX -= nativeHalfWidth_;
  return fixedX;
 }

 /// <summary>
 /// Pixel y grows downward but world y grows upward, so the scaled value is subtracted from the
 /// top. y 0 gives nativeHalfHeight, and y equal to viewHeight gives its negative.
 /// </summary>
 static public float LeftTopCoordYTo(float y)
 {
  float fixedY = y / viewHeight_ * nativeHeight_;
  fixedY = nativeHalfHeight_ - fixedY;
  return fixedY;
 }

 /// <summary>
 /// Returns a 0-to-1 position with y flipped, so the top-left pixel (0, 0) becomes (0, 1) and the
 /// view's bottom-right becomes (1, 0).
 /// </summary>
 static public Vector3 LeftTopCoordToGUI(float x, float y)
 {
  float px = x / viewWidth_;
  float py = y / viewHeight_;
  py = 1f - py;
  return new Vector3(px, py, 0);
 }
    
 /// <summary>
 /// Only records the name; no texture is fetched until PopSpriteManager first builds a manager for
 /// it.
 /// </summary>
 static private bool LoadRes(string resName, string textureName, int renderQueue = 2000)
 {
  if (texMgrs_.ContainsKey(resName))
  {
   Debug.Log("Error: " + resName + " alreay exists");
   return false;
  }
    
  TexInfo info = new TexInfo();
  info.texName = textureName;
  info.renderQueue = renderQueue;
    
  texMgrs_.Add(resName, info);
    
  return true;
 }
    
 /// <summary>
 /// resName must already be registered by LoadRes. Managers are reused first-in first-out. A new
 /// one gets its own GameObject and an alpha-blended particle material carrying the registered
 /// texture. Position and render queue are set on every pop, so a manager that ReleaseSprite parked
 /// at z 1000 comes back to the origin.
 /// </summary>
 static private SpriteManager PopSpriteManager(
  string resName, float x, float y, float z)
 {
  TexInfo info = texMgrs_[resName];
  if (info == null)
  {
   Debug.Log("Error: " + resName + " not found");
   return null;
  }

  // Creates the pool list on first use; ReleaseSprite later indexes this dictionary by the
  // manager's resName.
  if (availableSpriteMgrs_.ContainsKey(resName) == false)
  {
   availableSpriteMgrs_.Add(resName, new ArrayList());
  }
    
  ArrayList poolOfMgr = availableSpriteMgrs_[resName];
    
  GameObject spriteMgrObj;
  SpriteManager spriteMgr;
    
  if (poolOfMgr.Count > 0)
  {
   spriteMgr = (SpriteManager)poolOfMgr[0];
   poolOfMgr.RemoveAt(0);
  }
  else
  {
   spriteMgrObj = new GameObject(
    "SpriteMgrObject-" + resName);
   spriteMgr = spriteMgrObj.AddComponent<SpriteManager>();
   
   spriteMgr.material = new Material(Shader.Find("Particles/Alpha Blended"));
   spriteMgr.material.mainTexture = GUIResMgr.FindTexture(info.texName);
   spriteMgr.resName = resName;
  }
    
  spriteMgr.gameObject.transform.position
   = new Vector3(0, 0, 0);
    
  spriteMgr.material.renderQueue = info.renderQueue;
  
  return spriteMgr;
 }
    
 /// <summary>
 /// Null is ignored. The client object and manager are read before RemoveSprite so both can be
 /// parked afterwards.
 /// </summary>
 static public void ReleaseSprite(Sprite sprite)
 {
  if (sprite == null)
   return;
  
  GameObject obj = sprite.client;
  SpriteManager spriteMgr = sprite.manager;

  // 1. SpriteManager에 Sprite Component를 삭제한다.
  spriteMgr.RemoveSprite(sprite);
  
  // 2. Hierarchy에서 옮기고, drawObjects_에서 관리한다.
  obj.transform.position = new Vector3(0, 0, 1000);
  // Rotation and scale are reset because NewDrawObject only sets position when it reuses an
  // object.
  obj.transform.rotation = Quaternion.identity;
  obj.transform.localScale = Vector3.one;
  obj.transform.localRotation = Quaternion.identity;
  drawObjects_.Push(obj);
  
  // 3. 모든 Sprite Component가 없어지면 SpriteManager는
  // Hierarchy에서 옮기고, availableSpriteMgrs_에서 관리한다.
  spriteMgr.transform.position =
   new Vector3(0, 0, 1000);
  
  ArrayList poolOfMgr = availableSpriteMgrs_[spriteMgr.resName];
  poolOfMgr.Add(spriteMgr);
  
 }

}
