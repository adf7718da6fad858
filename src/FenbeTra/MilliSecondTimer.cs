/*
 * Tracks a millisecond deadline on the local clock: setting TimeOutMS stores now plus the value
 * and marks the timer active; reading Expired compares now to that deadline and clears the flag
 * once it has passed.
 */
#pragma warning disable SA1305 // Field names should not use Hungarian notation
#pragma warning disable SA1307 // Accessible fields should begin with upper-case letter

namespace FenbeTra
{
  public class MilliSecondTimer
  {
    private ulong timerExpiresAfter;
    private System.DateTime startTime;
    private bool timerActive;
    public MilliSecondTimer()
    {
      this.startTime = new System.DateTime();
      // The deadline is zero here, so Expired is true on its first read.
      this.timerExpiresAfter = (ulong)(startTime.Ticks / System.TimeSpan.TicksPerMillisecond);
    }

    public ulong TimeOutMS
    {
      set
      {
        this.startTime = System.DateTime.Now;
        this.timerExpiresAfter = (ulong)(startTime.Ticks / System.TimeSpan.TicksPerMillisecond)
          + value;
        this.timerActive = true;
      }

      // Returns the absolute deadline, not the duration that was set.
      get
      {
        return this.timerExpiresAfter;
      }
    }

    public bool Expired
    {
      get
      {
        this.startTime = System.DateTime.Now;
        // Strictly greater, so the deadline millisecond itself does not count as expired.
        if ((ulong)(startTime.Ticks / System.TimeSpan.TicksPerMillisecond) > this.timerExpiresAfter)
        {
          this.timerActive = false;
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    public bool TimerActive
    {
      get
      {
        return this.timerActive;
      }

      set
      {
        this.timerActive = value;
      }
    }
  }
}
