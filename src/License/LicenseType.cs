/*
 * Serializable license kinds, with Standard and Evaluation as the two members.
 */
using System;

namespace WelveTec.Envalidate.License
{
    [Serializable] 
    public enum LicenseType
    {
        Standard,
        Evaluation
    }
}
