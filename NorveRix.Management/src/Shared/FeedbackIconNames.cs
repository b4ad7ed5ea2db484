/*
 * Supplies the image file name shown for feedback errors.
 */
namespace NorveRix.Management.Shared;

public static class FeedbackIconNames
{
    public static string FeedbackError => "feedback_error.png";
}
