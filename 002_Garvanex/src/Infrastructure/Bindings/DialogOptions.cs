/*
 * An immutable bundle of window settings for showing a dialog: taskbar visibility, start position,
 * target screen and window state. Default builds a new instance on each access, with no taskbar
 * entry, centred on the parent, no screen and normal window state.
 */
namespace Garvanex.Infrastructure.Bindings
{
  using System.Windows.Forms;

  public class DialogOptions
  {
    public readonly FormStartPosition FormStartPosition;
    public readonly FormWindowState FormWindowState;
    public readonly Screen Screen;
    public readonly bool ShowInTaskBar;

    public DialogOptions(bool showInTaskbar = false, FormStartPosition formStartPosition = FormStartPosition.CenterParent , Screen screen = null , FormWindowState formWindowState = FormWindowState.Normal)
    {
      ShowInTaskBar = showInTaskbar;
      FormStartPosition = formStartPosition;
      Screen = screen;
      FormWindowState = formWindowState;
    }
    
    public static DialogOptions Default => new DialogOptions();

  }
}
