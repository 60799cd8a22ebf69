using helper;
using System;

namespace EmbeddedHelper
{
    /// <summary>
    /// Adds no behavior of its own and passes the parent's AsyncExecute on to Future as the evaluator.
    /// </summary>
    class HelperFuture : Future
    {
        public HelperFuture(LittleHelperImpl parent) : base(() => { parent.AsyncExecute(); })
        {
        }
    }
}
