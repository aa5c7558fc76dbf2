/*
 * Runs the end-of-game debrief screen: it reads the score, grade and mode from GameManager, places
 * the grade sprites on each side of the grade label, and plays a timed reveal. Start moves the
 * leftSlide and rightSlide objects off-screen with disabled position tweens and hides the score
 * and grade widgets. A chain of Invoke calls then runs StartAnimations, ShowScore and ShowGrade in
 * turn, each timing the next from the shared duration fields. A beaten score opens the
 * PostLeaderboard popup, and the other methods handle navigation, links and an on-demand Facebook
 * feed post.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook;

public class DebriefRoot : BaseRoot {
  public UILabel scoreLabel;
  public UISprite leftGradeSprite;
  public UISprite rightGradeSprite;
  public UILabel gradeLabel;
  public UIImageButton leaderboardButton;
  
  private bool FBInitialized = false;
  public List<GameObject> leftSlide = new List<GameObject>();
  public List<GameObject> rightSlide = new List<GameObject>();
  
  public float leftSlideDuration = 0.3f;
  public float rightSlideDuration = 0.3f;
  public float delayBetweenAnimations = 0.2f;
  
  private void Start() {
    base.Start();
    
    // Display the result
    GradeIdentifier identifier = GameManager.instance.grade.IdentifierForScore(GameManager.instance.score, GameManager.instance.mode);
    gradeLabel.text = GameManager.instance.grade.LabelFromIdentifier(identifier);
    // The printed size is multiplied by font.size to get the text's width in the same local units
    // as the positions.
    Vector3 printedSize = gradeLabel.font.CalculatePrintedSize(gradeLabel.text, false, UIFont.SymbolStyle.None) * gradeLabel.font.size;
    
    leftGradeSprite.spriteName = Grade.SpriteNameFromIdentifier(identifier);
    leftGradeSprite.MakePixelPerfect();
    // The sprites sit half the printed width out from the label, with margins of 24 on the left
    // and 40 on the right and a 7 upward shift; for example, a 100-wide label puts them at x-74
    // and x+90.
    leftGradeSprite.transform.localPosition = gradeLabel.transform.localPosition + (new Vector3(-printedSize.x * 0.5f - 24.0f, 7.0f, 0.0f));
    
    rightGradeSprite.spriteName = Grade.SpriteNameFromIdentifier(identifier);
    rightGradeSprite.MakePixelPerfect();
    rightGradeSprite.transform.localPosition = gradeLabel.transform.localPosition + (new Vector3(printedSize.x * 0.5f + 40.0f, 7.0f, 0.0f));
    
    // Precalculate the left game objects
    foreach (GameObject go in leftSlide) {
      Vector3 layoutPosition = go.transform.localPosition;
      
      // Each object starts two screen widths left of its laid-out position, and its tween returns
      // it there once StartAnimations enables it.
      go.transform.localPosition = go.transform.localPosition - new Vector3(2 * Screen.width, 0.0f, 0.0f);
      
      TweenPosition tweenPos = go.AddComponent<TweenPosition>();
      tweenPos.from = go.transform.localPosition;
      tweenPos.to = layoutPosition;
      tweenPos.duration = this.leftSlideDuration;
      tweenPos.method = UITweener.Method.BounceIn;
      tweenPos.enabled = false;
    }
    
    // Precalculate the right game objects
    foreach (GameObject go in rightSlide) {
      Vector3 layoutPosition = go.transform.localPosition;
      
      go.transform.localPosition = go.transform.localPosition + new Vector3(2 * Screen.width, 0.0f, 0.0f);
      
      TweenPosition tweenPos = go.AddComponent<TweenPosition>();
      tweenPos.from = go.transform.localPosition;
      tweenPos.to = layoutPosition;
      // Right objects wait for the left slide plus the gap, so with the defaults they move from
      // 0.5 s to 0.8 s after being enabled.
      tweenPos.delay = this.leftSlideDuration + this.delayBetweenAnimations;
      tweenPos.duration = this.rightSlideDuration;
      tweenPos.method = UITweener.Method.BounceIn;
      tweenPos.enabled = false;
    }
    
    Invoke("StartAnimations", ScreenManager.instance.fadeInDuration + 0.3f);
    
    // The score and grade widgets stay hidden until ShowScore and ShowGrade enable them.
    leftGradeSprite.enabled = false;
    rightGradeSprite.enabled = false;
    gradeLabel.enabled = false;
    scoreLabel.enabled = false;
  }
  
  private void StartAnimations() {
    // Start the left animations
    foreach (GameObject go in leftSlide) {
      // This relies on Start having added a TweenPosition to every listed object.
      go.GetComponent<TweenPosition>().enabled = true;
    }
    
    foreach (GameObject go in rightSlide) {
      go.GetComponent<TweenPosition>().enabled = true;
    }
    
    // With the defaults this waits 0.3 + 0.3 + 0.2 * 2 = 1.0 s, which is 0.2 s after the right
    // slides end.
    Invoke("ShowScore", this.leftSlideDuration + this.rightSlideDuration + this.delayBetweenAnimations * 2.0f);
  }
  
  private void ShowScore() {
    scoreLabel.enabled = true;
    
    scoreLabel.text = "0";
    
    // Counts the label up from 0 to the final score over 0.6 s.
    TweenNumericLabel tween = scoreLabel.gameObject.AddComponent<TweenNumericLabel>();
    tween.from = 0;
    tween.to = GameManager.instance.score;
    tween.duration = 0.6f;
    tween.method = UITweener.Method.EaseOut;
    
    // With the defaults the grade appears 0.6 + 0.2 = 0.8 s later.
    Invoke("ShowGrade", tween.duration + delayBetweenAnimations);
  }
  
  private void ShowGrade() {
    leftGradeSprite.enabled = true;
    leftGradeSprite.alpha = 0.0f;
    TweenAlpha tween = leftGradeSprite.gameObject.AddComponent<TweenAlpha>();
    tween.from = 0.0f;
    tween.to = 1.0f;
    tween.duration = 0.3f;
    
    rightGradeSprite.enabled = true;
    rightGradeSprite.alpha = 0.0f;
    tween = rightGradeSprite.gameObject.AddComponent<TweenAlpha>();
    tween.from = 0.0f;
    tween.to = 1.0f;
    tween.duration = 0.3f;
    
    gradeLabel.enabled = true;
    gradeLabel.alpha = 0.0f;
    tween = gradeLabel.gameObject.AddComponent<TweenAlpha>();
    tween.from = 0.0f;
    tween.to = 1.0f;
    tween.duration = 0.3f;
    
    // The popup is pushed only for a beaten score, right after the grade fades begin.
    if (GameManager.instance.scoreBeaten) {
      PostOnLeaderboard();
    }
  }
  
  private void Update() {
  }
    
  private void Replay() {
    ScreenManager.instance.ReplaceAllScreens("Game");
  }
  
  private void GotoHome() {
    ScreenManager.instance.ReplaceAllScreens("Home");
  }
  
  private void ShareOnFacebook() {
    // FB.Init runs only on the first share, and later shares go straight to the login check.
    if (FBInitialized == false) {
      FBInitialized = true;
      FB.Init(FBInitComplete, null, null);
    } else {
      FBInitComplete();
    }
  }
  
  private void FBInitComplete() {
    if (FB.IsLoggedIn) {
      Post();
    } else {
      // FBLogged checks the login again, so a cancelled login posts nothing.
      FB.Login("basic_info", FBLogged);
    }
  }
  
  private void FBLogged(FBResult result) {
    if (FB.IsLoggedIn) {
      Post();
    }
  }
  
  private string FBMessage() {
    return String.Format(Localization.instance.Get("FACEBOOK_MESSAGE"), GameManager.instance.score, GameManager.ModeToCaption(GameManager.instance.mode));
  }
  
  private string FBUrl() {
    return ConnectionManager.instance.phpServerPath + "facebook_redirect.php";
  }
  
  private string FBImage() {
    return ConnectionManager.instance.phpServerPath + "bull_fb.jpg";
  }
  
  private void Post() {
    if (FB.IsLoggedIn) {
      FB.Feed("", FBUrl(), "Bull", "", FBMessage(), FBImage(), "", "", "", "", null, PostCallBack);
    }
  }
  
  private void PostCallBack(FBResult result) {
    // Only a result without an error is logged as a completed post.
    if (result.Error == null) {
      FlurryWrapper.LogEvent("BULL_FACEBOOK_POST");
    }
  }
  
  private void GotoBull() {
    FlurryWrapper.LogEvent("BULL_OPEN_LINK");
    
    Application.OpenURL(ConnectionManager.instance.phpServerPath + "bull_redirect.php");
  }
  
  private void BannerClicked() {
    FlurryWrapper.LogEvent("BULL_OPEN_BANNER");
    
    Application.OpenURL(ConnectionManager.instance.phpServerPath + "bull_banner_redirect.php");
  }
  
  private void ScoreNotSent(GameObject popup) {
    ScreenManager.instance.PopScreen();
  }
  
  private void ScoreSent(GameObject popup) {
    // The button is disabled before this screen is replaced by the Leaderboard screen.
    leaderboardButton.isEnabled = false;
    
    ScreenManager.instance.ReplaceScreen("Leaderboard");
  }
  
  private void PostLeaderboardPopupLoaded(GameObject popup) {
    // Once the popup loads, cancelling it pops it, and a sent score swaps to the leaderboard.
    popup.GetComponent<PostLeaderboardRoot>().onCancel = ScoreNotSent;
    popup.GetComponent<PostLeaderboardRoot>().onScoreSent = ScoreSent;
  }
  
  private void PostOnLeaderboard() {
    ScreenManager.instance.PushScreen(
      "PostLeaderboard",
      PostLeaderboardPopupLoaded
    );
  }
}
