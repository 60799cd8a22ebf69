using helper;
using System;
using System.Collections.Generic;

namespace EmbeddedHelper
{
    /// <summary>
    /// Typed variant of HelperFuture. Evaluating it runs the parent's AsyncExecute, whose result
    /// handlers set the value of type T.
    /// </summary>
    class HelperFuture<T> : Future<T>
    {
        public HelperFuture(LittleHelperImpl parent) : base(() => { parent.AsyncExecute(); })
        {
        }
    }
}
