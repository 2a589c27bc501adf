/*
 * Supplies the iOS Facebook implementation to the shared loader through an overridden fb property
 * that fetches or adds an IOSFacebook component.
 */
using UnityEngine;

namespace Facebook
{
    public class IOSFacebookLoader : FB.CompiledFacebookLoader
    {
        protected override IFacebook fb
        {
            get
            {
                return FBComponentFactory.GetComponent<IOSFacebook>(FBComponentFactory.IfNotExist.AddNew);
            }
        }
    }
}
