/*
 * Declares an initialization behaviour that adds no members or logic of its own.
 */
using TordeRel;
using TordeRel.VideoSharing;

public class AVProMovieCaptureVideoSharerProvider : InitializationBehaviour
{
}
