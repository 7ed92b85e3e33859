namespace TalnoNo
{
    /// <summary>
    /// Names the zeppelin code compares against: a zeppelin that is idle (neutral) waits for
    /// orders, which is Zeppelin.ZeppelinState.Orders.
    /// </summary>
    public static class ZState
    {
        public const Zeppelin.ZeppelinState idle = Zeppelin.ZeppelinState.Orders;
    }

    public static class ZeppelinStateType
    {
        public const Zeppelin.ZeppelinState neutral = Zeppelin.ZeppelinState.Orders;
    }
}
