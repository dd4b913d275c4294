using System.Collections.Generic;
using System.Drawing;

namespace MEPIFCDictEdit
{
  // Only used to sort out overloaded calls of setPSetImageIndex
  public class ImageArray : List<Image> { 
    public ImageArray() : base() { ; }
    /// <summary>
    /// Capacity only presizes the list; a new array holds no images.
    /// </summary>
    public ImageArray(int capacity) :base(capacity) { ; }
  }
}
