namespace zen.src.match.monobehaviours {
  /// <summary>
  /// A subscriber to the nearest SubscriptionProvider that is told of named signals (such as an
  /// animation event naming "UpdateCount") and reads the provider's data when one arrives.
  /// </summary>
  public abstract class SubscriptionProviderSignalReceiver : Subscriber {
    public abstract void Handle(string signal);
  }
}
