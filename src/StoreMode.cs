public enum StoreMode
{
    None,
    Subscription
}
