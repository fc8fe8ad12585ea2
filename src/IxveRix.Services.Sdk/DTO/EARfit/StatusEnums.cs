/*
 * Status codes with explicit numeric values, carried in transfer objects for microphone
 * verification, fit test results and data synchronisation.
 */
namespace IxveRix.Services.Sdk.DTO.EARfit
{
    #region Enums

    /// <summary>
    /// NoSet is -1 and Success is 0, so a zero-initialized value reads as Success, not as unset.
    /// </summary>
    public enum MicrophoneVerificationStatusDto
    {
        NoSet = -1,
        Success = 0,
        SlightMicrophoneResponseDrift = 1,
        FirstTimeCalibration = 2,
        BaselineResponseOutOfFactoryRange = 3,
        SeriousMicrophoneResponseDrift = 4
    }

    public enum FitTestStatusDto
    {
        Failure = 0,
        Success = 1,
        NoExposureData = 2,
        Warning = 3,
        MicFailure = 4
    }

    /// <summary>
    /// The numbers differ from SyncStatusDto: here 1 is Conflict, but there 1 is
    /// ExternallyModified, so a numeric cast between the two changes meaning.
    /// </summary>
    public enum SyncStatusSummaryDto
    {
        Ok = 0,
        Conflict = 1,
        Error = 2,
        Failed = 3
    }

    public enum SyncStatusDto
    {
        Ok = 0,
        ExternallyModified = 1,
        Conflict = 2,
        Error = 3
    }

    #endregion
}
