// Stand-in for the market billing plug-ins (the in-app billing bindings of the markets the game
// ships on, picked by IABBindingFactory), not a billing service: written from its callers in src/.
// Nothing is bought: billing is not available, the store's products are not available and every
// purchase fails. The answers come back as events on the binding, as the native plug-ins raise
// them, to whoever in the game subscribes. Only a test's own assignment to answerForTest makes the
// billing available and a purchase succeed (or be cancelled).
using System;

/// <summary>What the stand-in answers; Unpaid unless a test sets otherwise.</summary>
public enum IABAnswer
{
    Unpaid,
    Paid,
    Cancelled,
}

public static class IABBindingFactory
{
    /// <summary>The binding of the market in use (one stand-in for every market).</summary>
    public static readonly IABBinding BindingClass = new IABBinding();
}

public class IABBinding
{
    /// <summary>For tests only: nothing in the game or its start sets this.</summary>
    public static IABAnswer answerForTest = IABAnswer.Unpaid;

    /// <summary>Whether billing is available.</summary>
    public event Action<bool> billingSupportedEvent;

    /// <summary>The product data asked for (the ids as given) is available.</summary>
    public event Action<string> requestProductSucceededEvent;

    /// <summary>The product data asked for (the ids as given) is not available.</summary>
    public event Action<string> requestProductFailedEvent;

    public event Action<string> purchaseSucceededEvent;

    public event Action<string> purchaseFailedEvent;

    public event Action<string> purchaseCancelledEvent;

    public void startCheckBillingAvailableRequest()
    {
        if (billingSupportedEvent != null)
            billingSupportedEvent(answerForTest != IABAnswer.Unpaid);
    }

    public void requestProductData(string productIDs)
    {
        Action<string> answer = answerForTest == IABAnswer.Unpaid ? requestProductFailedEvent : requestProductSucceededEvent;
        if (answer != null)
            answer(productIDs);
    }

    public void purchaseProduct(string productID)
    {
        Action<string> answer = purchaseFailedEvent;
        if (answerForTest == IABAnswer.Paid)
            answer = purchaseSucceededEvent;
        else if (answerForTest == IABAnswer.Cancelled)
            answer = purchaseCancelledEvent;
        if (answer != null)
            answer(productID);
    }
}
