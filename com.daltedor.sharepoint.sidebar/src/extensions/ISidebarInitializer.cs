/*
 * Declares a callback for sidebar start, plus an abstract base that passes only the first start on
 * each instance to onFirstSidebarStart and ignores later starts.
 */
namespace com.daltedor.sharepoint.sidebar.extensions
{
	using System;

	public interface ISidebarInitializer
	{
		void onSidebarStart(SideBarViewPart sbvp);

		public abstract class FirstTime : java.lang.Object, ISidebarInitializer
		{
			private bool _isCalled;

            public FirstTime()
			{
			}

			public abstract void onFirstSidebarStart();

            public virtual void onSidebarStart(SideBarViewPart sidebar)
            {
                if (_isCalled)
                {
                    return;
                }
                
                // The flag is set before the call, so a nested start inside onFirstSidebarStart
                // returns early, and a throwing onFirstSidebarStart is not retried.
                _isCalled = true;
                onFirstSidebarStart();
            }
            
        }
	}
}
