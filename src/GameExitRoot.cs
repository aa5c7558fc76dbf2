/*
 * Exit-confirmation popup root that passes its own GameObject to optional cancel and confirm
 * callbacks, with Back acting as Cancel.
 */
using UnityEngine;

public class GameExitRoot : BaseRoot {
  public delegate void OnCancel(GameObject popup);
  public delegate void OnConfirm(GameObject popup);
  public OnCancel onCancel;
  public OnConfirm onConfirm;
  
  private void Cancel() {
    if (onCancel != null) {
      onCancel(gameObject);
    }
  }
  
  private void Confirm() {
    if (onConfirm != null) {
      onConfirm(gameObject);
    }
  }
  
  public override void Back() {
    Cancel();
  }
}
