using helper;
using System;
using System.Collections.Generic;

namespace EmbeddedHelper
{
    /// <summary>
    /// Typed variant of HelperFuture. The resolver turns the collected responses into the result of
    /// type T.
    /// </summary>
    class HelperFuture<T> : Future<T>
    {
        public HelperFuture(Func<helper.UsbRequest, bool> creator, Func<List<UsbResponse>, T> resolver, LittleHelperImpl parent) : base(creator, resolver, parent)
        {
        }
    }
}
