namespace SmartTagsAndLayers
{
    /// <summary>
    /// The physics layers of the triggers, each with its index and mask.
    /// </summary>
    public static class Layers
    {
        public static readonly Layer CollisionTrigger = new Layer(8);
        public static readonly Layer FoodTrigger = new Layer(9);
        public static readonly Layer PowerTrigger = new Layer(10);
    }

    public class Layer
    {
        private readonly int index;

        public Layer(int _index)
        {
            this.index = _index;
        }

        public int Index { get { return this.index; } }
        public int Mask { get { return 1 << this.index; } }
    }
}
