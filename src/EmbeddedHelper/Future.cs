/*
 * Holds a value that arrives later. Set stores it and runs the one continuation registered through
 * Then, and Evaluate calls the evaluator on each call made before Set. Select builds a derived
 * future whose evaluator pulls the input and whose value the input's continuation fills. The
 * non-generic Future only runs its action.
 */
using System;

namespace EmbeddedHelper
{
    public class Future<T> : IFuture<T>
    {
        bool m_available;
        T m_value;
        Action<T> m_action;
        Action m_evaluator;
        public Future(Action evaluator)
        {
            m_evaluator = evaluator;
        }

        /// <summary>
        /// Returns default(T) when the evaluator finishes without anyone calling Set.
        /// </summary>
        public T Evaluate()
        {
            if (!m_available)
            {
                m_evaluator();
            }
            return m_value;
        }


        public T Value
        {
            get
            {
                if (!m_available)
                {
                    throw new InvalidOperationException("Value not available yet");
                }
                return m_value;
            }
        }

        /// <summary>
        /// Only one continuation is held, so a second Select on the same Future&lt;T&gt; throws.
        /// </summary>
        public void Then(Action<T> action)
        {
            if (m_action != null)
            {
                throw new InvalidOperationException("Action already set");
            }
            m_action = action;
            if (m_available)
                action(m_value);
        }

        public void Set(T value)
        {
            m_value = value;
            m_available = true;
            if (m_action != null)
                m_action(value);
        }
    }

    public static class FutureHelper
    {
        public static IFuture<U> Select<T,U>(this IFuture<T> inputAsync, Func<T,U> func)
        {
            var res = new Future<U>(() => inputAsync.Evaluate());
            inputAsync.Then(x => res.Set(func(x)));
            return res;
        }

    }


    public class Future : IFuture
    {
        Action m_action; 
        public Future(Action evaluator)
        {
            m_action = evaluator;
        }

        public void Evaluate()
        {
            if(m_action!=null)
                m_action();
        }
    }






}
