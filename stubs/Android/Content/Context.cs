// Stand-in for Android.Content.Context: what an activity is and what views are made with.
namespace Android.Content
{
    public abstract class Context
    {
    }
}
