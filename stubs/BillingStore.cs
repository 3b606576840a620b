// Stand-in for the Android billing store (in-app purchases). It answers every purchase unpaid; nothing
// but a test's own call to AnswerPaidForTest sets it paid. No key, setting or start passes it.
public static class BillingStore
{
    static bool answersPaid;

    public static void AnswerPaidForTest(bool paid) { answersPaid = paid; }

    public static bool Connect() => true;

    public static bool Purchase(string productId) => answersPaid;
}
