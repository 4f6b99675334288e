/*
 * Handler type for the parameterless OnSurvey event of the ICSFEvents interface.
 */
namespace GARVIVEX
{
    public delegate void ICSFEvents_OnSurveyEventHandler();
}
