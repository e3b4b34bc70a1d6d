/*
 * Wraps one User and shows its data as flat read-only properties, each read from the wrapped
 * object on every get rather than stored. Most properties pass a field straight through. Status
 * turns the stored status value into text through a lookup table. The transmitter and Wiegand
 * codes, which the user holds in collections, become one property per fixed slot.
 */
using System.Drawing.Imaging;
using SelriZo.Common;

namespace SelriZo
{
  /// <summary>
  /// Data of User object, plus values that are calculated from whole User
  /// object - not a section of list
  /// </summary>
  public class UserPresenter
  {
    /// <summary>
    /// Set only by the constructor.
    /// </summary>
    private User _user;

    public UserPresenter(User user)
    {
      _user = user;
    }

    public int Id
    {
      get { return _user.Id; }
    }

    public string FirstName
    {
      get { return _user.FirstName; }
    }

    public string LastName
    {
      get { return _user.LastName; }
    }

    public string Address
    {
      get { return _user.Address; }
    }

    public string Phone
    {
      get { return _user.Phone; }
    }

    public string Mobile
    {
      get { return _user.Mobile; }
    }

    public string PictureFilename
    {
      get { return _user.PictureFilename; }
    }

    public string Status
    {
      // The user's Status value is the key into UiDataSources.UserStatuses.
      get { return UiDataSources.UserStatuses[_user.Status]; }
    }

    public int TimeScheduleId
    {
      get { return _user.TimeScheduleId; }
    }

    public User User
    {
      get { return _user; }
    }

    public string Transmitter1
    {
      // Transmitter1 to Transmitter3 read slots 1, 2 and 3 of Transmitters.
      get { return _user.Transmitters[1].Code; }
    }

    public string Transmitter2
    {
      get { return _user.Transmitters[2].Code; }
    }

    public string Transmitter3
    {
      get { return _user.Transmitters[3].Code; }
    }

    public string Wiegand1
    {
      // Wiegand1 to Wiegand4 read slots 1 through 4 of Wiegands in the same way.
      get { return _user.Wiegands[1].Code; }
    }

    public string Wiegand2
    {
      get { return _user.Wiegands[2].Code; }
    }

    public string Wiegand3
    {
      get { return _user.Wiegands[3].Code; }
    }

    public string Wiegand4
    {
      get { return _user.Wiegands[4].Code; }
    }
  }
}
