/// <summary>
/// The reason for the server's answer to the last request (IO_Server.m_lastRequestMessage).
/// </summary>
public enum ServerReturnType
{
        SRT_Succeed,
        SRT_TimeOut,
        // The server is under maintenance.
        SRT_Resting,
        // The account failed the server's check: unknown, or its data does not match.
        SRT_DataExamFalse,
        // The server does not hold what was asked for.
        SRT_NotFound,
        // A purchase was not paid.
        SRT_Unpaid,
        // The account has not enough gold, power stones or energy for what it asked.
        SRT_NotEnoughCurrency
}
