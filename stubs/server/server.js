// Stand-in for the game's server (not part of the client): a small socket.io 4 server that answers
// the client scripts' events. Every answer is computed from what the clients send; it keeps each
// client's running flag and which clients have loaded the world.
const { Server } = require("socket.io");

const port = Number(process.env.PORT || 3000);
const io = new Server(port);
const world = "world";
const running = new Map();

io.on("connection", (socket) => {
    console.log("connected " + socket.id);
    running.set(socket.id, 0);
    socket.emit("LoggedIn_Command", { NetworkPlayerID_Data: socket.id });

    socket.on("LoadedLevel", () => {
        for (const id of io.sockets.adapter.rooms.get(world) || []) {
            socket.emit("SpawnGlobalPlayerModel_Command", { GlobalPlayerID_Data: id });
        }
        socket.to(world).emit("SpawnGlobalPlayerModel_Command", { GlobalPlayerID_Data: socket.id });
        socket.join(world);
    });

    socket.on("LeftShift", () => running.set(socket.id, 1));
    socket.on("LeftShift_up", () => running.set(socket.id, 0));

    socket.on("HorizontalVerticalInput_Request", (data) => {
        const axes = { handler: { horizontal: data.horizontal, vertical: data.vertical } };
        const settings = { handler: { walkSpeed: 2, runSpeed: 6 } };
        const flag = running.get(socket.id);
        socket.emit("LocalPlayer|FreeLocomotion_Command", {
            LocalPlayer_AxisInput: axes,
            LocalPlayer_MovementSettings: settings,
            LocalPlayer_isRunning: flag,
        });
        if (socket.rooms.has(world)) {
            socket.to(world).emit("GlobalPlayer|FreeLocomotion_Command", {
                GlobalPlayerID_Data: socket.id,
                GlobalPlayer_AxisInput: axes,
                GlobalPlayer_MovementSettings: settings,
                GlobalPlayer_isRunning: flag,
            });
        }
    });

    socket.on("Transform_Request", (data) => {
        if (!socket.rooms.has(world)) {
            return;
        }
        socket.to(world).emit("Server|TransformEmission", {
            GlobalPlayerID_Data: socket.id,
            GlobalPlayerTranform_Data: {
                positionX: parseFloat(data.positionx),
                positionY: parseFloat(data.positiony),
                positionZ: parseFloat(data.positionz),
                rotationX: parseFloat(data.rotationx),
                rotationY: parseFloat(data.rotationy),
                rotationZ: parseFloat(data.rotationz),
            },
        });
        socket.to(world).emit("MoveGlobalPlayer_Command", {
            GlobalPlayerID_Data: socket.id,
            GlobalPlayer_Transfrom: { handler: data },
        });
    });

    socket.on("disconnect", () => {
        console.log("disconnected " + socket.id);
        running.delete(socket.id);
        io.to(world).emit("LoggedInClientDisconnetion_Command", { DisconnectedLoggedInClientID_Data: socket.id });
    });
});

console.log("game server stand-in listening on port " + port);
