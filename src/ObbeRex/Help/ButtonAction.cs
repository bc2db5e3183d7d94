namespace ObbeRex.Help
{
    public enum ButtonAction
    {
        /// <summary>
        /// The order gives the values 0 to 4. Code that stores or compares these as numbers relies
        /// on this order.
        /// </summary>
        ButtonDown, //按下
        ButtonUp, //弹起
        WheelUP,//向上滚动滚轮
        WheelDown,//向下滚动滚轮
        None
    }
}
