/// <summary>
/// Open ignores its argument, returning a new keyboard with empty text, marked done.
/// </summary>
public class TouchScreenKeyboard {

  public bool active;
  public string text = string.Empty;
  public bool done = true;
  public static TouchScreenKeyboard Open(string x){
    return new TouchScreenKeyboard();
  }
}
