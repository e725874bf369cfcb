/*
 * Event data carrying one Feature, set in the constructor; FeaturesChanged handlers receive it.
 */
using System;

namespace Install.Bootstrapper
{
    public class FeatureEventArgs : EventArgs
    {
        public FeatureEventArgs(Feature feature)
        {
            Feature = feature;
        }

        public Feature Feature { get; private set; }
    }
}
