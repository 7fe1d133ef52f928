/*
 * Folds mouse button 0, any key, or a "Power" axis above 0.5 into one pressed signal and reports
 * its edges. Call reset first, then update once per frame; without reset the state stays
 * kStateNull and nothing fires. After reset, any input held at that moment must be released before
 * a press counts. wasTouched and anyTouch are true only for the update that saw a press, and
 * wasReleased only for the update that saw the release.
 */
using UnityEngine;

public class SimpleTouchMonitor {
    public enum SimpleTouchMonitorState {
        kStateNull,
        kStateWaitingForZero,
        kStateZero,
        kStatePressed
    }

    SimpleTouchMonitorState m_currentState;
    SimpleTouchMonitorState m_nextState;
    bool m_touched;
    bool m_released;
    bool m_anyTouch;

    public SimpleTouchMonitor() {
        m_currentState = SimpleTouchMonitorState.kStateNull;
        m_nextState = SimpleTouchMonitorState.kStateNull;

        m_touched = false;
        m_released = false;
        m_anyTouch = false;
    }

    public bool wasTouched() {
        return m_touched;
    }

    public bool anyTouch() {
        return m_anyTouch;
    }

    public bool wasReleased() {
        return m_released;
    }

    public void reset() {
        m_currentState = SimpleTouchMonitorState.kStateNull;
        m_nextState = SimpleTouchMonitorState.kStateWaitingForZero;

        m_touched = false;
        m_released = false;
        m_anyTouch = false;
    }

    public void update() {
        bool isTouched = false;
        bool isAnyTouch = false;

        // The edge flags are cleared on every call, so each one lasts a single update.
        m_touched = false;
        m_released = false;
        m_anyTouch = false;

        if (Input.GetMouseButton(0)) {
            isTouched = true;
            isAnyTouch = true;
        } else if (Input.anyKey) {
            isTouched = true;
            isAnyTouch = true;

        } else if (Input.GetAxis("Power") > 0.5f) {
            isTouched = true;
            isAnyTouch = true;

        }

        // A transition chosen on the last call takes effect here, so a press reported now moves
        // the state to kStatePressed only on the next call.
        if (m_currentState != m_nextState) {
            m_currentState = m_nextState;
        }

        switch (m_currentState) {
            // This state swallows input that is still held from before the reset.
            case SimpleTouchMonitorState.kStateWaitingForZero:
                if (!isTouched) {
                    m_nextState = SimpleTouchMonitorState.kStateZero;
                }

                break;
            case SimpleTouchMonitorState.kStateZero:
                if (isTouched) {
                    m_touched = true;

                    m_nextState = SimpleTouchMonitorState.kStatePressed;
                }

                if (isAnyTouch) {
                    m_anyTouch = true;
                }

                break;
            case SimpleTouchMonitorState.kStatePressed:
                if (!isTouched) {
                    m_released = true;

                    m_nextState = SimpleTouchMonitorState.kStateZero;
                }

                break;
        }
    }
}
