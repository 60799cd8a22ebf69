using helper;
using System;

namespace EmbeddedHelper
{
    /// <summary>
    /// Adds no behavior of its own and passes creator and parent on to Future.
    /// </summary>
    class HelperFuture : Future
    {
        public HelperFuture(Func<helper.UsbRequest, bool> creator, LittleHelperImpl parent) : base(creator, parent)
        {
        }
    }
}
