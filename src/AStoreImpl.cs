/*
 * An abstract store hook reached through a shared Instance, plus a type that converts to true when
 * non-null.
 */
using System;

public abstract class AStoreImpl
{
    public static AStoreImpl Instance;

    public abstract void Init(AInAppPurchaseImpl impl);

    public abstract void requestBuy(string item);
}

public class Nullable
{
    public static implicit operator bool(Nullable o)
    {
        return o != null;
    }
}
