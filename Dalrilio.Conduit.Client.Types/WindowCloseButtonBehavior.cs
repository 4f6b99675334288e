/*
 * Lists the close-button choices; Unset comes first, so it has the value 0 and is the default.
 */
namespace Dalrilio.Conduit.Client.Types {
  public enum WindowCloseButtonBehavior {
    Unset,
    Hide,
    Close,
    Quit
  }
}
