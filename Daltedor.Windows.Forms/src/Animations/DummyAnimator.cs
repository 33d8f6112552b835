/*
 * An animator whose values are all null: the current, start and end values read as null and
 * discard writes, and every animation step yields null, so running it drives no property. Both
 * constructors only defer to AnimatorBase.
 */
using System.ComponentModel;
using Daltedor.Windows.Forms.Animations;

namespace Animations
{
    public class DummyAnimator : AnimatorBase
    {
        public DummyAnimator(IContainer container) : base (container)
        {
        }

        public DummyAnimator()
        {
        }

        protected override object CurrentValueInternal
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public override object StartValue
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public override object EndValue
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        protected override object GetValueForStep(double step)
        {
            return null;
        }
    }
}
