/*
 * Precomputes, for each spline mesh and each row of its control-point grid, a polyline sampled
 * from Bezier segments and the running arc length at every sample, indexed [mesh][row] in three
 * parallel lists. getPos binary-searches the running lengths for a distance and interpolates
 * linearly between neighbouring samples.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplineInfo
{
    const int resolution = 10;

    public List<Vector3[, ]> splineNodes;

    public List<List<Vector3[]>> interpolatedPoints = new List<List<Vector3[]>>();
    public List<List<float>> lengths = new List<List<float>>();
    public List<List<float[]>> progresses = new List<List<float[]>>();

    public SplineInfo(List<Vector3[, ]> splines) {
        splineNodes = splines;

        foreach(var n in splineNodes) {
            var bIdxProgresses = new List<float[]>();
            var bIdxLengths = new List<float>();
            var bIdxInterpolatedPoints = new List<Vector3[]>();

            for(int i=0; i<n.GetLength(0); i++) {

                var pIdxInterpolatedPoints = new List<Vector3>();
                pIdxInterpolatedPoints.Add(n[i, 0]);

                // Columns are read in steps of two, and each segment uses the four neighbours from
                // j-1 to j+2. With 5 columns only j=1 runs, giving 1 + 10 + 1 = 12 samples.
                for(int j=1; j<n.GetLength(1)-2; j+=2) {
                    Bezier bz = new Bezier(n[i, j], n[i, j] - n[i, j-1], n[i, j+1] - n[i, j+2], n[i, j+2]);

                    for(int m=0; m<resolution; m++) {
                        // The 0.1 step matches resolution 10, so samples cover t from 0 to 0.9,
                        // and the next segment or the end point supplies t=1.
                        pIdxInterpolatedPoints.Add(bz.GetPointAtTime(0.1f*m));
                    }
                }

                pIdxInterpolatedPoints.Add(n[i, n.GetLength(1)-1]);
                bIdxInterpolatedPoints.Add(pIdxInterpolatedPoints.ToArray());

                var pIdxLength = 0.0f;
                var plIdxProgresses = new List<float>();
                plIdxProgresses.Add(0.0f);
                for(int r=1; r<pIdxInterpolatedPoints.Count; r++) {
                    pIdxLength += (pIdxInterpolatedPoints[r] - pIdxInterpolatedPoints[r-1]).magnitude;
                    plIdxProgresses.Add(pIdxLength);
                }

                bIdxLengths.Add(pIdxLength);
                bIdxProgresses.Add(plIdxProgresses.ToArray());
            }

            progresses.Add(bIdxProgresses);
            interpolatedPoints.Add(bIdxInterpolatedPoints);
            lengths.Add(bIdxLengths);
        }
    }

    /// <summary>
    /// Returns the lowest index whose running length is at least value, or e when there is none.
    /// </summary>
    private int getIdx(int s, int e, float value, float[] prg) {
        if(e == s) return e;
        if (value <= prg[(s+e)/2])
            return getIdx(s, (s+e)/2, value, prg);
        else
            return getIdx((s+e)/2+1, e, value, prg);
    }

    public Vector3 getPos(int splineMeshNum, int spline, float distance, out bool success) {
        success = false;
        float totalLength = lengths[splineMeshNum][spline];
        float[] prg = progresses[splineMeshNum][spline];
        Vector3[] wp = interpolatedPoints[splineMeshNum][spline];

        int node = prg.Length/2;

        // Example: running lengths [0,2,5] and distance 3 give index 2, stepped back to 1, so a
        // rest of 1 over a segment of length 3 yields a point one third of the way along.
        node = getIdx(0, prg.Length-1, distance, prg);

        if(node > 0) node--;

        if(distance > totalLength)
            return Vector3.zero;

        float rest = distance - prg[node];
        float interp = (wp[node+1] - wp[node]).magnitude;
        success = true;
        return Vector3.Lerp(wp[node], wp[node+1], rest/interp);
    }
}
